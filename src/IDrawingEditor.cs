/*
 * Exposes the OIMSViewLoader that a drawing editor works through.
 */
using System.Windows.Forms;
using IXVOTEC.OIMS.MetadataLib;
using IXVOTEC.OIMS.Base;
using ESRI.MapObjects2.Core;

namespace IXVOTEC.OIMS.Drawing
{  
    public interface IDrawingEditor
    {
        OIMSViewLoader ViewEditor
        {
            get;
        }
    }
 }
