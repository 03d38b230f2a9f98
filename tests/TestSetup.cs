using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ESRI.MapObjects2.Core;
using IXVOTEC.OIMS.Base;
using IXVOTEC.OIMS.Drawing;
using IXVOTEC.OIMS.MetadataLib;
using Xunit;

// The tests share one database and build Windows Forms controls, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IXVOTEC.OIMS.Tests
{
    /// <summary>
    /// Helpers the test classes share (imported with "using static").
    /// </summary>
    internal static class TestSetup
    {
        internal const BindingFlags CAll = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

        /// <summary>A new face or user code: strPrefix and 12 hex digits.</summary>
        internal static string FunNewCode(string strPrefix)
        {
            return strPrefix + Guid.NewGuid().ToString("N").Substring(0, 12);
        }

        /// <summary>
        /// A new dug face saved under a new code: named strName, of type pType, with the widths and
        /// heights given (those not given stay 0).
        /// </summary>
        internal static OIMSDugFaceInfo FunNewDugFace(string strPrefix, string strName, EnumWorkFaceType pType = EnumWorkFaceType.DugFace,
            double dblBottom = 0, double dblTop = 0, double dblLeft = 0, double dblRight = 0)
        {
            OIMSDugFaceInfo pFace = new OIMSDugFaceInfo(FunNewCode(strPrefix));
            pFace.WorkFaceName = strName;
            pFace.WorkFaceType = pType;
            pFace.BottomWith = dblBottom;
            pFace.TopWidth = dblTop;
            pFace.LeftHeiht = dblLeft;
            pFace.RightHeiht = dblRight;
            pFace.Save();
            return pFace;
        }

        /// <summary>
        /// A main control as the page makes it for the face strCode: the user is set (unless
        /// strUserID is null), then the face is chosen.
        /// </summary>
        internal static OIMSActiveXMain FunNewMain(string strCode, string strUserID = "admin")
        {
            OIMSActiveXMain pMain = new OIMSActiveXMain();
            if (strUserID != null)
                pMain.UserID = strUserID;
            pMain.InitParameter(strCode);
            return pMain;
        }

        /// <summary>The control a job of the main control shows.</summary>
        internal static Control FunContentOf(OIMSActiveXMain pMain)
        {
            return ((ToolStripContainer)pMain.Controls[0]).ContentPanel.Controls[0];
        }

        /// <summary>A field of pObj by name, declared on its type or a base type, at any access.</summary>
        internal static T FunField<T>(object pObj, string strName)
        {
            for (Type pType = pObj.GetType(); pType != null; pType = pType.BaseType)
            {
                FieldInfo pField = pType.GetField(strName, CAll);
                if (pField != null) return (T)pField.GetValue(pObj);
            }
            throw new MissingFieldException(strName);
        }

        /// <summary>The controls of type T inside pParent, at any depth, in order.</summary>
        internal static List<T> FunFind<T>(Control pParent) where T : Control
        {
            List<T> pFound = new List<T>();
            foreach (Control pChild in pParent.Controls)
            {
                if (pChild is T) pFound.Add((T)pChild);
                pFound.AddRange(FunFind<T>(pChild));
            }
            return pFound;
        }

        /// <summary>A design-roadway line of two points saved on the drawing strDrawingID, named strName.</summary>
        internal static FeaTunnl FunTunnel(string strDrawingID, string strName, double x1, double y1, double x2, double y2)
        {
            AxMap pNoMap = null;
            FeaTunnl pTunnel = new FeaTunnl(ref pNoMap, Convert.ToInt32(strDrawingID));
            pTunnel.ProApplyType = EnumOIMSElementType.ProDesignRoadway;
            pTunnel.GeoName = strName;
            Line pLine = new LineClass();
            Points pPoints = new PointsClass();
            pPoints.Add(new PointClass { X = x1, Y = y1 });
            pPoints.Add(new PointClass { X = x2, Y = y2 });
            pLine.Parts.Add(pPoints);
            pTunnel.Shape = pLine;
            pTunnel.Save();
            return pTunnel;
        }

        /// <summary>The shown row strLabel of a property grid.</summary>
        internal static GridItem FunGridItem(PropertyGrid pView, string strLabel)
        {
            GridItem pItem = pView.SelectedGridItem;
            while (pItem.Parent != null) pItem = pItem.Parent;
            return pItem.GridItems.Cast<GridItem>().SelectMany(c => c.GridItems.Cast<GridItem>()).First(i => i.Label == strLabel);
        }

        /// <summary>Finds the shown row strLabel, returns its text and enters strText as the grid does.</summary>
        internal static string FunEdit(PropertyGrid pView, string strLabel, string strText)
        {
            GridItem pItem = FunGridItem(pView, strLabel);
            TypeConverter pConverter = pItem.PropertyDescriptor.Converter;
            string strShown = pConverter.ConvertToString(null, CultureInfo.InvariantCulture, pItem.Value);
            pItem.PropertyDescriptor.SetValue(pView.SelectedObject, pConverter.ConvertFromString(null, CultureInfo.InvariantCulture, strText));
            return strShown;
        }

        /// <summary>
        /// Types one bore into row nRow of a roadway bore sheet as the user does (adding rows up to
        /// it): date, shift (the sheet's first), name, diameter 42, depth, angle 3, angle to the
        /// centre line, distance to the centre line, to the floor 1.2 and to the back-sight; a
        /// nBoreNum above 0 is also written as the hidden bore number.
        /// </summary>
        internal static void FunFillRow(FlexCell.Grid pGrid, int nRow, string strDate, string strName, string strDepth,
            string strAngle, string strToCenter, string strToBack, int nBoreNum = 0)
        {
            if (pGrid.Rows <= nRow)
                pGrid.Rows = nRow + 1;
            string[] pValues = { strDate, pGrid.ComboBox(2).Items[0].ToString(), strName, "42", strDepth, "3", strAngle, strToCenter, "1.2", strToBack };
            for (int i = 0; i < pValues.Length; i++)
                pGrid.Cell(nRow, i + 1).Text = pValues[i];
            if (nBoreNum > 0)
                pGrid.Cell(nRow, 12).Text = nBoreNum.ToString();
        }

        /// <summary>
        /// Runs pCall and answers each window it opens, once, as a user would: a save dialog is
        /// given strFile (when given) with the file type of its extension and saved, a message box
        /// is answered with its default button, any other window (preview, page setup) is closed.
        /// Returns the kinds of window answered, in order: "SaveFileDialog", "MessageBox" or the
        /// window's class name.
        /// </summary>
        internal static List<string> FunAnswer(Action pCall, string strFile = null)
        {
            return FunAnswer(pCall, strFile, false);
        }

        /// <summary>As FunAnswer without a file; returns the caption and message of each window, in order.</summary>
        internal static List<string> FunAnswerTexts(Action pCall)
        {
            return FunAnswer(pCall, null, true);
        }

        private static List<string> FunAnswer(Action pCall, string strFile, bool bTexts)
        {
            List<string> pSeen = new List<string>();
            HashSet<Form> pDone = new HashSet<Form>();
            using (Timer pTimer = new Timer())
            {
                pTimer.Interval = 100;
                pTimer.Tick += delegate
                {
                    foreach (Form pForm in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !pDone.Contains(f)).ToList())
                    {
                        pDone.Add(pForm);
                        bool bMessage = pForm.GetType().Name == "MessageBoxForm";
                        ComboBox pName = pForm.Controls.OfType<ComboBox>().FirstOrDefault(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
                        bool bSave = pName != null && strFile != null;
                        // Mono's message box keeps its message in a field of its own.
                        FieldInfo pText = pForm.GetType().GetField("msgbox_text", CAll);
                        pSeen.Add(bTexts ? (pForm.Text + " " + (pText == null ? "" : pText.GetValue(pForm))).Trim()
                            : bSave ? "SaveFileDialog" : bMessage ? "MessageBox" : pForm.GetType().Name);
                        if (bSave)
                        {
                            string strExt = "*" + Path.GetExtension(strFile);
                            ComboBox pType = pForm.Controls.OfType<ComboBox>().FirstOrDefault(c => c.Items.Cast<object>().Any(o => o.ToString().Contains(strExt)));
                            if (pType != null)
                                pType.SelectedIndex = pType.Items.Cast<object>().ToList().FindIndex(o => o.ToString().Contains(strExt));
                            pName.Text = strFile;
                            pForm.AcceptButton.PerformClick();
                        }
                        else if (bMessage && pForm.AcceptButton != null)
                            pForm.AcceptButton.PerformClick();
                        else
                            pForm.Close();
                    }
                };
                pTimer.Start();
                pCall();
            }
            return pSeen;
        }
    }
}
