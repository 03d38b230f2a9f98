/*
 * Lets the user draw a polyline on the map and saves it as an OIMSFeaDuanCeng feature. UseTool
 * starts a fresh empty line. The first mouse-down adds a part holding the clicked point twice; the
 * second copy is a floating vertex that mouse moves drag to the cursor through the selector's
 * feedback shape. Each later click pins the floating vertex where clicked and appends a new one. A
 * double-click saves, draws and registers the feature, then sets the finished flag so the map
 * handlers ignore further input, and DisposeTool detaches them.
 */
using System;
using IXVOTEC.OIMS.Base;
using IXVOTEC.OIMS.MetadataLib;
using ESRI.MapObjects2.Core;

namespace IXVOTEC.OIMS.Drawing
{
    public class DrawingToolGouZhao : DrawingBaseTool
    {
        private MOGeometrySelector m_GeoSelector;
        /// <summary>
        /// Feedback shape from the selector; it stays null until the first click, which keeps mouse
        /// moves from editing before a line part exists.
        /// </summary>
        private GeoEvent m_Geo;
        /// <summary>
        /// Once true, every mouse handler returns at once.
        /// </summary>
        private bool m_IsFinishDrawing = false;
        private bool m_IsStartDrawing = false;
        private Line m_CreateLine = null;

        public DrawingToolGouZhao(ref AxMap pMap, IViewBase pView):
        base(ref pMap, pView.OIMSDrawing, pView, EnumOIMSDrawingToolType.CalBase)
        {
            m_Map.MousePointer=MousePointerConstants.moCrosshair;
            m_GeoSelector=new MOGeometrySelector(ref pMap);

            this.m_Map.MouseDownEvent+=new ESRI.MapObjects2.Core.MouseDownEventHandler(Map_MouseDownEvent);
            this.m_Map.MouseMoveEvent+=new ESRI.MapObjects2.Core.MouseMoveEventHandler(Map_MouseMoveEvent);
            this.m_Map.DblClick+=new EventHandler(Map_DblClick);
        }

        private void Map_MouseMoveEvent(object sender, ESRI.MapObjects2.Core.MouseMoveEventArgs e)
        {
            //如果不可编辑则不进行添加要素操作
            try
            {
                if (m_IsFinishDrawing)
                    return;
                if (m_Geo==null)
                    return;
                Point newPoint = new PointClass();
                newPoint = m_Map.ToMapPoint((float)e.x, (float)e.y);
                //移动最后一个点
                int count = m_CreateLine.Parts[0].Count;
                // Replaces the trailing floating vertex with the cursor position instead of adding
                // one.
                m_CreateLine.Parts[0].Set(count - 1, newPoint);

                // Reassigning the shape pushes the edited line to the feedback display.
                m_Geo.shape=m_CreateLine;
            }
            catch
            {
            }
        }

        private void Map_DblClick(object sender, System.EventArgs e)
        {
            try
            {
                if (m_IsFinishDrawing)
                    return;


                if (m_IsStartDrawing && !m_IsFinishDrawing)
                {
                    // DrawingCode must convert to an integer; a failure here lands in the catch,
                    // which shows the message.
                    OIMSFeaDuanCeng newFea = new OIMSFeaDuanCeng(ref m_Map, System.Convert.ToInt32(m_Drawing.DrawingCode));
                    newFea.ProApplyType = EnumOIMSElementType.Plan;
                    newFea.ShapeType = EnumOIMSShapeType.Section;


                    // The saved shape comes from the feedback object, not straight from
                    // m_CreateLine.
                    newFea.Shape = m_GeoSelector.FunGetFeedBackShape(m_Geo);
                    newFea.Save();

                    //绘制到地图
                    newFea.DrawToMap();
                    //添加到OIMSDraw
                    m_View.OIMSDrawing.FunAddShape(newFea);

                    m_GeoSelector.ClearAllSelect();
                }
                m_IsStartDrawing = false;
                m_IsFinishDrawing = true;
                m_Geo = null;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("断层线保存失败：" + ex.Message);
            }
        }

        private void Map_MouseDownEvent(object sender, ESRI.MapObjects2.Core.MouseDownEventArgs e)
        {
            try
            {
                if (m_IsFinishDrawing)
                    return;
                m_IsStartDrawing = true;
                Points NewPoints = null;
                Point newPoint = new PointClass();
                newPoint = m_Map.ToMapPoint((float)e.x, (float)e.y);
                //第一个点
                if (m_CreateLine.Parts.Count == 0)
                {
                    // The point is added twice: the first is the fixed start and the second is the
                    // vertex that follows the mouse.
                    NewPoints = new PointsClass();
                    NewPoints.Add(newPoint);
                    NewPoints.Add(newPoint);
                    m_CreateLine.Parts.Add(NewPoints);
                    m_Geo = m_GeoSelector.AddSelectLine(m_CreateLine);
                }
                //后面的点
                else
                {
                    //移动最后一个点
                    int count = m_CreateLine.Parts[0].Count;
                    // Pins the floating vertex at the click and appends a fresh floating one at
                    // the same spot, so the vertex count grows by one per click.
                    m_CreateLine.Parts[0].Set(count - 1, newPoint);
                    m_CreateLine.Parts[0].Add(newPoint);
                    m_Geo.shape=m_CreateLine;
                }
            }
            catch
            {
            }
        }

        public override void UseTool()
        {
            //设置多要素开始绘制标志
            m_IsStartDrawing = true;

            m_IsStartDrawing = true;

            //创建新线
            m_CreateLine = new LineClass();
        }

        /// <summary>
        /// Removes the same three handlers the constructor added, before the base teardown.
        /// </summary>
        public override void DisposeTool()
        {
            this.m_Map.MouseDownEvent-=new ESRI.MapObjects2.Core.MouseDownEventHandler(Map_MouseDownEvent);
            this.m_Map.MouseMoveEvent -= new ESRI.MapObjects2.Core.MouseMoveEventHandler(Map_MouseMoveEvent);
            this.m_Map.DblClick -= new EventHandler(Map_DblClick);
            base.DisposeTool();
        }
    }
}
