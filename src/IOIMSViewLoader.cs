/*
 * Describes a loader for one drawing view, with its drawing ID, element searcher, drawing and view
 * types, name-keyed layers and a settable message channel. SetContent hands it the view content.
 */
using System.Collections;
using System.Collections.Generic;
using IXVOTEC.OIMS.MetadataLib;
using IXVOTEC.OIMS.Base;
using ESRI.MapObjects2.Core;

namespace IXVOTEC.OIMS.Drawing
{
    interface IOIMSViewLoader
    {
        string strDrawingID
        {
            get;
        }
        ElementViewSearcher ElementViewSearcher
        {
            get;
        }
        EnumDrawingType DrawingType
        {
            get;
        }
        EnumDrawingViewType ViewType
        {
            get;
        }
        SortedList<string, MapLayer> LayerCol
        {
            get;
        }
        IMessageChannel MessageChannel
        {
            get;
            set;
        }

        void SetContent(IViewBase pViewBase);
    }
}
