/*
 * Adds planform-view features keyed by integer, read-only name-keyed recordsets, the name-keyed
 * planform layers, a copy into another layer set under the same method name as the cut view, and
 * Update.
 */
using System.Collections;
using System.Collections.Generic;
using IXVOTEC.OIMS.MetadataLib;
using IXVOTEC.OIMS.Base;
using ESRI.MapObjects2.Core;

namespace IXVOTEC.OIMS.Drawing
{
    interface IElementPlanformView : IElementView
    {
        SortedList<int, object> PlanformViewMoFeatures
        {
            get;
            set;
        }
        SortedList<string, Recordset> ViewMoRecordset
        {
            get;
        }
        SortedList<string, MapLayer> PlanformViewLayer
        {
            get;
            set;
        }
        void CopyElementCutViewToLayers(SortedList<string, MapLayer> Layers);
        void Update();
    }
}
