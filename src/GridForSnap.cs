using System;
using System.Collections.Generic;

using IXVOTEC.OIMS.GISCore;
using ESRI.MapObjects2.Core;

namespace IXVOTEC.OIMS.Drawing
{
    /// <summary>
    /// 图幅接边发中，网格的结构
    /// </summary>
    public class GridForSnap
    {

        #region 成员变量－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－

        /// <summary>
        /// 当前地图的边界
        /// </summary>
        private Rectangle m_MapExtent;
        
        /// <summary>
        /// 网格的行号--m
        /// </summary>
        public int GridRowsM
        {
            get { return m_GridRowsM; }
            set { m_GridRowsM = value; }
        }

        /// <summary>
        /// 网格的列号--n
        /// </summary>
        public int GridColN
        {
            get { return m_GridColsN; }
            set { m_GridColsN = value; }
        }

        /// <summary>
        /// 网格模型的格子大小
        /// </summary>
        private double m_GridLenth = 0;
        /// <summary>
        /// 网格的行号--m
        /// </summary>
        protected int m_GridRowsM = -1;
        /// <summary>
        /// 网格的列号--n
        /// </summary>
        protected int m_GridColsN = -1;
        /// <summary>
        /// 网格中的对象
        /// </summary>
        protected List<Object> m_GridObjCol = new List<Object>(0);
        /// <summary>
        /// 网格中的对象
        /// </summary>
        public List<Object> GridObjCol
        {
            get { return m_GridObjCol; }
            set { m_GridObjCol = value; }
        }
        #endregion--------------------------------------------------------------

        #region 数据方法－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－

        /// <summary>
        /// 基本构造函数
        /// </summary>
        /// <param name="GridLenth">网格长度</param>
        /// <param name="GridX">网格X坐标</param>
        /// <param name="GridY">网格Y坐标</param>
        /// <param name="MapExtent">地图边界</param>
        public GridForSnap(double GridLenth,double GridX, double GridY, Rectangle MapExtent)
        {
            m_GridLenth = GridLenth;
            m_MapExtent = MapExtent;
            // Convert.ToInt32 rounds to the nearest integer, with halves going to the even number.
            // With Left 0 and length 100, X=250 gives 2 and X=350 gives 4. A zero length makes the
            // quotient infinite or NaN, and the conversion then throws OverflowException.
            m_GridRowsM = Convert.ToInt32((GridX - m_MapExtent.Left) / GridLenth);
            m_GridColsN = Convert.ToInt32((GridY - m_MapExtent.Bottom) / GridLenth);
        }

        /// <summary>
        /// 获取图幅的网格集合
        /// </summary>
        /// <param name="MapExt">地图边界</param>
        /// <param name="GridLenth">网格长度</param>
        /// <returns>图幅的网格集合</returns>
        public static GridForSnap[][] FunGetMapGridCol(Rectangle MapExt, double GridLenth)
        {
            // The rounding can reach MaxRow itself. For a width of 1000 and a length of 100,
            // MaxRow is 10, so the arrays below need MaxRow+1 = 11 slots.
            int MaxRow = Convert.ToInt32((MapExt.Right - MapExt.Left) / GridLenth);
            int MaxCol = Convert.ToInt32((MapExt.Top - MapExt.Bottom) / GridLenth);
            GridForSnap[][] CurrMapGridCol = new GridForSnap[MaxRow + 1][];
            double GridX, GridY;
            for (int i = 0; i <= MaxRow; i++)
            {
                // Each cell at [i][j] is built with its X taken from i and its Y taken from j,
                // starting at the extent's lower-left corner.
                GridX = MapExt.Left + i * GridLenth;
                CurrMapGridCol[i] = new GridForSnap[MaxCol + 1];
                for (int j = 0; j <= MaxCol; j++)
                {
                    GridY = MapExt.Bottom + j * GridLenth;
                    GridForSnap gridItem = new GridForSnap(GridLenth, GridX, GridY, MapExt);
                    CurrMapGridCol[i][j] = gridItem;
                }

            }
            return CurrMapGridCol;
        }


        /// <summary>
        /// 获取要素在网格中范围的网格索引
        /// 【比最大最小的 网格索引 小1】
        /// </summary>
        /// <param name="CurrShpExt">当前要素的外包矩形</param>
        /// <param name="MapExt">当前地图外包矩形</param>
        /// <param name="GridLen">网格长度</param>
        /// <param name="MinGridRowM">左侧网格的索引--行</param>
        /// <param name="MaxGridRowM">右侧网格的索引--行</param>
        /// <param name="MinGridColN">短侧网格的索引--列</param>
        /// <param name="MaxGridColN">长侧网格的索引--列</param>
        public static void FunGetFeatGridMN(Rectangle CurrShpExt, Rectangle MapExt, double GridLen,
            out int MinGridRowM,out int MaxGridRowM, out int MinGridColN,out int MaxGridColN)
        {
            double ShpLeft = CurrShpExt.Left;
            double ShpRight = CurrShpExt.Right;
            double ShpBottom = CurrShpExt.Bottom;
            double ShpTop = CurrShpExt.Top;
            // The same rounded division as the constructor is used, so a shape's indices line up
            // with those computed for cells. A shape edge halfway between cell origins can round
            // either way (see the halves-to-even rule above).
            MinGridRowM = Convert.ToInt32((ShpLeft - MapExt.Left) / GridLen);
            MaxGridRowM = Convert.ToInt32((ShpRight - MapExt.Left) / GridLen);
            MinGridColN = Convert.ToInt32((ShpBottom - MapExt.Bottom) / GridLen);
            MaxGridColN = Convert.ToInt32((ShpTop - MapExt.Bottom) / GridLen);
        }


        /// <summary>
        /// 图幅坐标点 匹配到格子内
        /// </summary>
        /// <param name="CurrShp">改动的要素</param>
        public void FunDistributeShapeToGrid(Object CurrShp)
        {
            // Duplicates are not checked, so adding the same shape twice stores it twice.
            m_GridObjCol.Add(CurrShp);
        }


        /// <summary>
        /// 从格子中移除要素
        /// </summary>
        /// <param name="CurrShp">要移除的要素</param>
        public void FunRemoveShpFromGrid(Object CurrShp)
        {
            // Only the first matching occurrence is removed, and nothing happens if the shape is
            // absent.
            m_GridObjCol.Remove(CurrShp);
        }
        /// <summary>
        /// 获取鼠标当前位置处对应的网格
        /// </summary>
        /// <param name="CurrPos">当前位置</param>
        /// <param name="MapExt">当前视图边界</param>
        /// <param name="GridLen">网格长度</param>
        /// <returns>鼠标当前位置处对应的网格</returns>
        public static GridForSnap FunGetCurrPosGrid(Point CurrPos, Rectangle MapExt, double GridLen)
        {
            // The whole grid for the extent is rebuilt on every call, so the cost grows with the
            // number of cells. The returned cell is a new object, not one held elsewhere.
            GridForSnap[][] CurrMapGridCol = FunGetMapGridCol(MapExt, GridLen);
            GridForSnap CurrGrid = null;
            int RowM = -1;
            int ColN = -1;
            double CurrX = CurrPos.X;
            double CurrY = CurrPos.Y;
            RowM = Convert.ToInt32((CurrX - MapExt.Left) / GridLen);
            ColN = Convert.ToInt32((CurrY - MapExt.Bottom) / GridLen);
            // A cursor outside the extent, or beyond the rounded range, gives a negative or
            // too-large index and throws IndexOutOfRangeException. The X-based index selects the
            // outer array and the Y-based index the inner one.
            CurrGrid = CurrMapGridCol[RowM][ColN];
            return CurrGrid;
        }
        #endregion-----------------------------------------------------------
    }
}
