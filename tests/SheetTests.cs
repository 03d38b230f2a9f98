/*
 * The test loads a template by name into a grid and checks that an unknown name is refused. It
 * then adds text, a colour, a merge and an image, and saves the grid to bytes. Those bytes go into
 * the dug-sheet table's image column, are read back by the new row's id and are compared. Finally
 * they load into a fresh grid whose cells and image are checked. It needs the configured database
 * and the stored template.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using IXVOTEC.MSRP.SystemConfig;
using IXVOTEC.MSRP.ZipName;
using IXVOTEC.OIMS.Base;
using Xunit;

namespace IXVOTEC.OIMS.Tests
{
    /// <summary>
    /// A report sheet goes through OIMSOutburstSheetUtil as the report controls use it: a template
    /// found by its Chinese name, filled, stored in an image column and opened again.
    /// </summary>
    public class SheetTests
    {
        [Fact]
        public void FilledTemplateComesBackFromTheImageColumnUnchanged()
        {
            FlexCell.Grid pGrid = new FlexCell.Grid();
            Assert.True(OIMSOutburstSheetUtil.FunGetTemplateSheetFromDB(pGrid, "预测校检钻孔布置图模版.xml"));
            Assert.False(OIMSOutburstSheetUtil.FunGetTemplateSheetFromDB(new FlexCell.Grid(), "没有的模版.xml"));
            pGrid.Cell(1, 1).Text = "一号掘进面预测钻孔布置图";
            pGrid.Cell(2, 1).BackColor = Color.Yellow;
            // The merge is checked later by cells 2,2 and 3,3 reporting equal bounds.
            pGrid.Range(2, 2, 3, 3).Merge();
            using (Bitmap pPicture = new Bitmap(8, 8))
            {
                pPicture.SetPixel(3, 3, Color.Red);
                pGrid.Images.Add(pPicture, "sketch");
            }
            // The cell refers to the image by the key "sketch", which is also used to fetch it
            // from the reloaded grid.
            pGrid.Cell(2, 2).SetImage("sketch");

            byte[] pSheet;
            Assert.True(OIMSOutburstSheetUtil.SaveFlexFileToBlod(pGrid, out pSheet));
            object pStored;
            using (SqlConnection pConnection = new SqlConnection(MSRPBaseConfig.Instance.MSRPSdeDBConnString))
            {
                pConnection.Open();
                string strTable = ZipClassName.GetLayerFullName(EnumLayerName.EOutburstDugSheet);
                // Insert and query run as one batch, and the highest SheetRID is taken as the new
                // row's id.
                SqlCommand pCommand = new SqlCommand("INSERT INTO " + strTable + " (GeneralRID,SheetType,SheetNum,SourceSheet) VALUES (-1,1,0,@Sheet); SELECT MAX(SheetRID) FROM " + strTable, pConnection);
                pCommand.Parameters.Add("@Sheet", System.Data.SqlDbType.Image).Value = pSheet;
                int SheetRID = (int)pCommand.ExecuteScalar();
                pCommand = new SqlCommand("SELECT SourceSheet FROM " + strTable + " WHERE SheetRID=@SheetRID", pConnection);
                pCommand.Parameters.AddWithValue("@SheetRID", SheetRID);
                pStored = pCommand.ExecuteScalar();
            }
            Assert.Equal(pSheet, (byte[])pStored);

            FlexCell.Grid pRead = new FlexCell.Grid();
            Assert.True(OIMSOutburstSheetUtil.LoadFlexFileFromBlod(pRead, (byte[])pStored));
            Assert.Equal(pGrid.Rows, pRead.Rows);
            Assert.Equal("一号掘进面预测钻孔布置图", pRead.Cell(1, 1).Text);
            Assert.Equal(Color.Yellow, pRead.Cell(2, 1).BackColor);
            Assert.Equal(pRead.Cell(2, 2).Bounds, pRead.Cell(3, 3).Bounds);
            string strFile = Path.GetTempFileName();
            // The image goes through a PNG file so its pixels can be read. ToArgb is compared
            // because Color equality also weighs whether a colour is named.
            pRead.Images.Item("sketch").SaveAs(strFile, System.Drawing.Imaging.ImageFormat.Png);
            using (Bitmap pPicture = new Bitmap(strFile))
                Assert.Equal(Color.Red.ToArgb(), pPicture.GetPixel(3, 3).ToArgb());
            File.Delete(strFile);
        }
    }
}
