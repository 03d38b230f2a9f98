/*
 * Adds cut-view features keyed by integer, the name-keyed map layers that hold them, and a way to
 * copy the element's cut view into another layer set.
 */
using System.Collections;
using System.Collections.Generic;
using IXVOTEC.OIMS.MetadataLib;
using IXVOTEC.OIMS.Base;
using ESRI.MapObjects2.Core;

namespace IXVOTEC.OIMS.Drawing
{
    interface IElementCutView : IElementView
    {
        SortedList<int, object> CutViewMoFeatures
        {
            get;
            set;
        }
        SortedList<string, MapLayer> CutViewLayer
        {
            get;
            set;
        }
        void CopyElementCutViewToLayers(SortedList<string, MapLayer> Layers);
    }
}
