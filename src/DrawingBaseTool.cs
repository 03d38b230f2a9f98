/*
 * Base class for map drawing tools. It keeps the map, drawing, view and tool type given to its
 * constructor, plus a message channel, an element view and a save object set later through
 * members. The virtual hooks for use, draw, save, select, clear and dispose do nothing here and
 * are meant to be overridden by subclasses. A subclass supplies its parameter panel by overriding
 * GetParameterControl. ParameterControl builds that panel lazily and caches it, while
 * SetParameterControLoader always rebuilds it and docks it into a host container.
 */
using IXVOTEC.OIMS.Base;
using ESRI.MapObjects2.Core;
using System.Windows.Forms;

namespace IXVOTEC.OIMS.Drawing
{
    public class DrawingBaseTool
    {
        /// <summary>
        /// Stays an empty string when the constructor without an element ID is used.
        /// </summary>
        protected string m_strElementID = "";
        protected AxMap m_Map;
        protected IOIMSDrawing m_Drawing;
        protected IViewBase m_View;
        protected MetadataLib.EnumOIMSDrawingToolType m_ToolType;
        protected IMessageChannel m_MessageChannel;
        protected Control m_ParaControl;
        protected Control m_ParaContener;
        /// <summary>
        /// True by default; subclasses that can run alongside other tools clear it, and
        /// IsToolConflict reports it.
        /// </summary>
        protected bool m_IsConflictWithOther = true;
        protected IElementView m_ElementView;
        protected object m_objSave = null;
        protected bool m_IsRemainSele = false;

        #region 属性

        /// <summary>
        /// 是否保留当前图形
        /// </summary>
        public bool IsRemainSele
        {
            set
            {
                m_IsRemainSele = value;
            }
            get { return m_IsRemainSele; }
        }

        public IElementView EleVieProp
        {
            set { m_ElementView = value; }
            get { return m_ElementView; }
        }

        public object objSaveProp
        {
            set { m_objSave = value; }
            get { return m_objSave; }
        }

        /// <summary>
        /// 判断该工具用户使用时是否与其他工具有冲突
        /// </summary>
        public bool IsToolConflict
        {
            get
            {
                return m_IsConflictWithOther;
            }
        }

        /// <summary>
        /// 工具对应的参数配置控件对象
        /// </summary>
        public Control ParameterControl
        {
            get
            {
                // GetParameterControl returns null in this class, so until a subclass supplies a
                // control, every read calls it again and still returns null.
                if (m_ParaControl == null)
                {
                    //如果参数配置控件为空那么需要创建一个
                    m_ParaControl = GetParameterControl();
                }
                return m_ParaControl;
            }
            set
            {
                m_ParaControl = value;
            }
        }

        #endregion

        /// <summary>
        /// This overload also records the element ID the tool works on; the other one leaves
        /// m_strElementID empty.
        /// </summary>
        public DrawingBaseTool(string strElementID, ref AxMap pMap, IOIMSDrawing pDrawing,
            IViewBase pView, MetadataLib.EnumOIMSDrawingToolType ToolType)
        {
            m_strElementID = strElementID;
            m_Map = pMap;
            m_Drawing = pDrawing;
            m_View = pView;
            m_ToolType = ToolType;
        }

        public DrawingBaseTool(ref AxMap pMap, IOIMSDrawing pDrawing,
            IViewBase pView, MetadataLib.EnumOIMSDrawingToolType ToolType)
        {
            m_Map = pMap;
            m_Drawing = pDrawing;
            m_View = pView;
            m_ToolType = ToolType;
        }

        /// <summary>
        /// Empty in this class; subclasses override it to start the tool.
        /// </summary>
        public virtual void UseTool()
        {

        }

        public virtual void ControlDraw()
        {
        }

        /// <summary>
        /// 清空参数面板容器，并加载新参数面板
        /// </summary>
        /// <param name="pControl">参数配置面板容器</param>
        public void SetParameterControLoader(ref Control pControl)
        {
            // The host container is cleared even when no new panel is created, so it ends up empty
            // if GetParameterControl returns null.
            try
            {
                //清空当前参数区域
                pControl.Controls.Clear();
                //从子类中获取指定的参数配置面板
                m_ParaControl = GetParameterControl();
                if (m_ParaControl != null)
                {
                    //在子类中创建的参数面板停靠方式为全屏充满父容器
                    m_ParaControl.Dock = DockStyle.Fill;
                    //将参数面板添加到显示参数面板的容器内
                    pControl.Controls.Add(m_ParaControl);
                }
                // The container is remembered even when the panel is null. Exceptions are
                // swallowed, so a failure part way leaves the container in whatever state it had
                // reached.
                m_ParaContener = pControl;
            }
            catch { }
        }
        /// <summary>
        /// 子类中重写改方法用以返回参数面板
        /// </summary>
        /// <returns></returns>
        protected virtual Control GetParameterControl()
        {
            try
            {
                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 激发方法用以设置工具的消息信道
        /// </summary>
        /// <param name="pMessageChannel">消息信道</param>
        public virtual void SetMessageChannel(IMessageChannel pMessageChannel)
        {
            m_MessageChannel = pMessageChannel;
        }

        /// <summary>
        /// Save, selection, clearing and disposal hooks all do nothing in this class.
        /// </summary>
        public virtual void Save()
        {

        }

        public virtual void SetDrawingSelected()
        {

        }

        public virtual void ClearSelected()
        {

        }

        public virtual void DisposeTool()
        {

        }
    }
}
