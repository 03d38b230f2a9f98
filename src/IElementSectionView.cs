/*
 * Adds section-view features keyed by integer, the name-keyed section layers, and a way to copy
 * the element's section view into another layer set.
 */
using System.Collections;
using System.Collections.Generic;
using IXVOTEC.OIMS.MetadataLib;
using IXVOTEC.OIMS.Base;
using ESRI.MapObjects2.Core;

namespace IXVOTEC.OIMS.Drawing
{
    public interface IElementSectionView : IElementView
    {
        SortedList<int, object> SectionViewMoFeatures
        {
            get;
            set;
        }
        SortedList<string, MapLayer> SectionViewLayer
        {
            get;
            set;
        }
        void CopyElementSectionViewLayers(SortedList<string, MapLayer> Layers);
    }
}
