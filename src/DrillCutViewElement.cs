/*
 * Places a drill-hole marker on a cut-view drawing. Each constructor loads the bore record through
 * Drill, and all but the last also load the cumulative spacing of earlier bores from the database.
 * FunAddDrill turns this data and the work-face geometry into a centre point, and
 * DrawDrillWithPara draws two concentric circles there on the map's tracking layer. The state set
 * by the constructors and by properties such as BoreMeaType and ZhuanChangEle must be in place
 * before Draw runs. The ellipse kept in m_DrillElip is what SaveNewInfo and
 * CopyElementCutViewToLayers write into layer records.
 */
using System;
using System.Collections.Generic;
using IXVOTEC.OIMS.Base;
using IXVOTEC.OIMS.ProduceCode;
using IXVOTEC.OIMS.DataBase;
using System.Data;
using System.Data.SqlClient;
using IXVOTEC.OIMS.BaseEnum;
using IXVOTEC.OIMS.MetadataLib;
using IXVOTEC.OIMS.CommonApplication;
using ESRI.MapObjects2.Core;
using IXVOTEC.MSRP.SystemConfig;
using IXVOTEC.MSRP.ZipName;

namespace IXVOTEC.OIMS.Drawing
{
    public class DrillCutViewElement : ElementCutView
    {
        /// <summary>
        /// Only this constructor takes a layer collection, and it needs a "CutViewPolygon" entry.
        /// When m_isNew is true it loads the bore and draws it at once. No base point is passed
        /// here, so m_BaseXValue and m_BaseYValue stay 0 and the default Position measure type is
        /// used.
        /// </summary>
        public DrillCutViewElement(string strElementID,  IViewBase pView, SortedList<string, MapLayer> LayerCol,IWorkFace pWorkFace, ref AxMap pMap, bool IsCreateNew)
            : base(strElementID, EnumOIMSElementType.Drill, pView, LayerCol, ref pMap, IsCreateNew)
        {
            this.m_CurrLyr = LayerCol["CutViewPolygon"];
            this.m_WorkFace = pWorkFace;
            m_GeoSelector = new MOGeometrySelector(ref m_Map);
            // Dig-face geometry is loaded only for exploitation faces; FunAddDrill reads its
            // heights for bore use types 2 and 3.
            if (m_WorkFace.WorkFaceType==EnumWorkFaceType.Exploitation)
            {
                this.m_OIMSDugFaceInfo = new OIMSDugFaceInfo(this.m_ViewBase.WorkFaceID);
            }
            if (m_isNew)
            {
                this.m_DrillElip = new EllipseClass();
                m_ViewEnv = new ViewEnv(EnumDrawingViewType.Drill);
                m_Drill = new Drill(Convert.ToInt32(strElementID));
                m_BoreR = m_Drill.BoreR;
                m_BoreWZ1 = m_Drill.BoreWZ1;
                m_BoreWZ3 = m_Drill.BoreWZ3;
                m_OpLogID = m_Drill.OperationLogID;
                // Cumulative spacing of this bore and those with lower IDs; FunAddDrill shifts the
                // marker by it along the face.
                m_UseDistence = FunGetUseDistFromBase(Convert.ToInt32(strElementID), m_OpLogID);
                m_BoreUseType = (int)m_Drill.UseType;
				FunAddDrill(m_BoreUseType);
            }
        }
		/// <summary>
		/// Builds the element with a caller-supplied base point but does not draw, so Draw must be
		/// called afterwards. m_CurrLyr keeps its initial empty layer because no layer collection
		/// is given.
		/// </summary>
		public DrillCutViewElement(string strElementID, IViewBase pView,IWorkFace pWorkFace, ref AxMap pMap,double BaseX,double BaseY)
			: base(strElementID, EnumOIMSElementType.Drill, pView, null, ref pMap, true)
		{
			this.m_WorkFace = pWorkFace;
			m_GeoSelector = new MOGeometrySelector(ref m_Map);
			if (m_WorkFace.WorkFaceType == EnumWorkFaceType.Exploitation)
			{
				this.m_OIMSDugFaceInfo = new OIMSDugFaceInfo(this.m_ViewBase.WorkFaceID);
			}
			this.m_WorkFace = pWorkFace;
			this.m_BaseXValue = BaseX;
			this.m_BaseYValue = BaseY;
			this.m_DrillElip = new EllipseClass();
			m_ViewEnv = new ViewEnv(EnumDrawingViewType.Drill);
			m_Drill = new Drill(Convert.ToInt32(strElementID));
			m_BoreR = m_Drill.BoreR;
			m_BoreWZ1 = m_Drill.BoreWZ1;
			m_BoreWZ3 = m_Drill.BoreWZ3;
			m_OpLogID = m_Drill.OperationLogID;
			m_UseDistence = FunGetUseDistFromBase(Convert.ToInt32(strElementID), m_OpLogID);
			m_BoreUseType = (int)m_Drill.UseType;
		}
		/// <summary>
		/// Same as the base-point constructor, plus measurement info. Its MeasureType selects the
		/// placement formula in FunAddDrill, and its control distances feed the PositionFY and
		/// ExtendFY cases.
		/// </summary>
		public DrillCutViewElement(string strElementID, IViewBase pView, IWorkFace pWorkFace , ref FVCMeaInfo pMeaInfo, ref AxMap pMap, double BaseX, double BaseY)
			: base(strElementID, EnumOIMSElementType.Drill, pView, null, ref pMap, true)
		{
			this.m_WorkFace = pWorkFace;
			m_GeoSelector = new MOGeometrySelector(ref m_Map);
			if (m_WorkFace.WorkFaceType == EnumWorkFaceType.Exploitation)
			{
				this.m_OIMSDugFaceInfo = new OIMSDugFaceInfo(this.m_ViewBase.WorkFaceID);
			}
			this.m_MeaInfo = pMeaInfo;
			m_MeaType = pMeaInfo.MeasureType;
			this.m_WorkFace = pWorkFace;
			this.m_BaseXValue = BaseX;
			this.m_BaseYValue = BaseY;
			this.m_DrillElip = new EllipseClass();
			m_ViewEnv = new ViewEnv(EnumDrawingViewType.Drill);
			m_Drill = new Drill(Convert.ToInt32(strElementID));
			m_BoreR = m_Drill.BoreR;
			m_BoreWZ1 = m_Drill.BoreWZ1;
			m_BoreWZ3 = m_Drill.BoreWZ3;
			m_OpLogID = m_Drill.OperationLogID;
			m_UseDistence = FunGetUseDistFromBase(Convert.ToInt32(strElementID), m_OpLogID);
			m_BoreUseType = (int)m_Drill.UseType;
		}
		/// <summary>
		/// Loads only the bore's operation log ID and use type. Radius, offsets, used distance and
		/// base point stay at their defaults, and the base receives an empty element ID with the
		/// ZuanCh element type.
		/// </summary>
		public DrillCutViewElement(string strElementID, IViewBase pView, IWorkFace pWorkFace,  ref AxMap pMap)
			: base("", EnumOIMSElementType.ZuanCh, pView, ref pMap, true)
		{
			this.m_WorkFace = pWorkFace;
			m_GeoSelector = new MOGeometrySelector(ref m_Map);
			if (m_WorkFace.WorkFaceType == EnumWorkFaceType.Exploitation)
			{
				this.m_OIMSDugFaceInfo = new OIMSDugFaceInfo(this.m_ViewBase.WorkFaceID);
			}
			this.m_WorkFace = pWorkFace;
			this.m_DrillElip = new EllipseClass();
			m_ViewEnv = new ViewEnv(EnumDrawingViewType.Drill);
			m_Drill = new Drill(Convert.ToInt32(strElementID));
			m_OpLogID = m_Drill.OperationLogID;
			m_BoreUseType = (int)m_Drill.UseType;
		}
		#region 变量
		/// <summary>
		/// Replaced by the CutViewPolygon layer only in the first constructor; SaveNewInfo writes
		/// into whatever layer this holds.
		/// </summary>
		private MapLayer m_CurrLyr = new MapLayerClass();
		private SortedList<int, Ellipse> m_DrillCol = new SortedList<int, Ellipse>(0);
		/// <summary>
		/// Marker geometry computed by FunAddDrill; its centre is drawn, and the whole ellipse is
		/// saved to layers.
		/// </summary>
		private Ellipse m_DrillElip = null;
		private Point m_inputPt = new PointClass();
		private Symbol m_PolySym = new SymbolClass();
		private Recordset m_SeleTunnEleRec = null;
		private OIMSDugFaceInfo m_OIMSDugFaceInfo = null;
		private OIMSCoalBaseInfo m_OIMSCoalBaseInfo = null;
		private Drill m_Drill = null;
		private IWorkFace m_WorkFace = null;
		private ViewEnv m_ViewEnv = null;
		private double m_BoreWZ1 = 0, m_BoreR = 0;
		private int m_OpLogID = -1;
		private double m_BoreWZ3 = 0;
		/// <summary>
		/// Sum of BoreSpace up to and including this bore, from FunGetUseDistFromBase.
		/// </summary>
		private double m_UseDistence = 0;
		private int m_BoreUseType = -1;
		/// <summary>
		/// Distance in from the face edge to the first bore. The PositionFY case overwrites it with
		/// a control distance, and the new value stays for later calls.
		/// </summary>
		protected double m_DistFromBasePtForBore = 5;
		protected double m_TunBottomWid = 0;
		protected double m_DistFromBottomTunn = 0.5;
		/// <summary>
		/// Base point of the drawing, plus the last exploitation-face bore position exposed by
		/// DrillXValue and DrillYValue.
		/// </summary>
		private double m_BaseXValue = 0, m_BaseYValue = 0, m_XValue = 0, m_YValue = 0;
		private FVCMeaInfo m_MeaInfo=null;
		private double m_DrawingTunnlLong = 0;
		private EnumBoreMeaType m_MeaType = EnumBoreMeaType.Position;
		#endregion

		#region 方法
		/// <summary>
		/// The radius depends on the face type: 0.5 on a working face and 0.1 otherwise, so a
		/// working-face marker draws rings of 0.5 and 0.4. Any error from the map is swallowed, and
		/// nothing further is drawn.
		/// </summary>
		public void DrawDrillWithPara(double X, double Y)
		{
			try
			{
				Ellipse pEllip = null;
				double R = 0;
				if(m_WorkFace.WorkFaceType==EnumWorkFaceType.Working)
					R=0.5;
				else
					R=0.1;
				pEllip = FunAddNewDrill(X, Y, R);
				// Outer ring uses symbol index 12; the inner ring at 80% of the radius uses index
				// 11. Both are tracking-layer events, not stored features.
				m_Map.TrackingLayer.AddEvent(pEllip, 12);
				pEllip = FunAddNewDrill(X, Y, R*0.8);
				m_Map.TrackingLayer.AddEvent(pEllip, 11);
			}
			catch
			{ }
		}
		/// <summary>
		/// Same two-ring drawing with an explicit radius; for example, R = 2 gives rings of 2 and
		/// 1.6.
		/// </summary>
		public void DrawDrillWithPara(double X, double Y,double R)
		{
			try
			{
				Ellipse pEllip = null;
				pEllip = FunAddNewDrill(X, Y, R);
				m_Map.TrackingLayer.AddEvent(pEllip, 12);
				pEllip = FunAddNewDrill(X, Y, R*0.8);
				m_Map.TrackingLayer.AddEvent(pEllip, 11);
			}
			catch
			{ }
		}
		/// <summary>
		/// 画钻场图例
		/// </summary>
		public void Draw()
		{
            // Uses the bore use type loaded by the constructor.
            FunAddDrill(m_BoreUseType);
		}
		/// <summary>
		/// Returns the total BoreSpace of drill-site rows with the same operation log and face
		/// whose BoreID is at or below BoreID, so the bore's own spacing is included. No matching
		/// rows give SQL NULL, which is mapped to 0. The cast to double needs the column to return
		/// a floating value. Any failure is rethrown as a plain Exception carrying only the
		/// message.
		/// </summary>
		private double FunGetUseDistFromBase(int BoreID,int OpLogID)
		{
			SqlConnection sqlConn = new SqlConnection(MSRPBaseConfig.Instance.MSRPSdeDBConnString);
			SqlCommand sqlComm = sqlConn.CreateCommand();
			string strComm = "";
			try
			{
				// The using block disposes the connection on every exit path, including the return
				// inside it.
				using (sqlConn)
				{
					strComm = "SELECT SUM(BoreSpace) AS UseDist FROM "
							+ ZipClassName.GetLayerFullName(EnumLayerName.DrillSite)
							+ " WHERE OperationLogID=@OperationLogID AND FaceID=@FaceID"
							+ " AND BoreID <= @BoreID ";
					
					sqlComm.Parameters.Add("@OperationLogID", SqlDbType.Int).Value = OpLogID;
					// m_WKFaceID comes from the base class; a null value is sent as an empty
					// string.
					sqlComm.Parameters.Add("@FaceID", SqlDbType.NVarChar).Value = m_WKFaceID ?? "";
					sqlComm.Parameters.Add("@BoreID", SqlDbType.Int).Value = BoreID;
					
					sqlConn.Open();
					sqlComm.CommandText = strComm;
					double UseDist = 0;
					// The query runs a second time to read the sum when the first result is not
					// DBNull.
					if (sqlComm.ExecuteScalar() is DBNull)
						UseDist = 0;
					else
						UseDist = (double)(sqlComm.ExecuteScalar());
					sqlConn.Close();
					return UseDist;
				}
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message);
			}
		}
		/// <summary>
		/// 在指定坐标处添加钻场元素
		/// </summary>
		private void FunAddDrill(int BoreUseType)
		{
			// Computes a centre for the bore from the face type and measure type, stores an
			// ellipse around it in m_DrillElip, and then draws rings at that centre. Development
			// and other faces compute nothing, so the rings go at the centre of whatever ellipse
			// m_DrillElip already holds.
			if (m_WorkFace != null)
			{
				switch (m_WorkFace.WorkFaceType)
				{
					case EnumWorkFaceType.Working:
						//取煤层基础数据
						this.m_OIMSCoalBaseInfo = new OIMSCoalBaseInfo(this.m_ViewBase.WorkFaceID,false);
						// Seam dip converted from degrees to radians; it tilts the offset along
						// the face.
						double dblAng = this.m_OIMSCoalBaseInfo.CoalObliquity * Math.PI / 180;
						double BorePosX = 0;
						double BorePosY = 0;
						
						if (m_MeaType != EnumBoreMeaType.ExtendFY)
						{
							if (m_MeaType != EnumBoreMeaType.PositionFY)
							{
								// The offset along the face is FaceWidth/2 − edge distance − used
								// distance, projected by the dip. With FaceWidth 100, edge
								// distance 5, used distance 20 and dip 30°, the offset is 25, so X
								// = BaseX − 21.65 and Y = BoreWZ3 − 12.5. X is measured from the
								// base point, but Y starts from the bore's own BoreWZ3.
								BorePosX = this.m_BaseXValue
									- (this.m_OIMSCoalBaseInfo.FaceWidth / 2 - this.m_DistFromBasePtForBore - this.m_UseDistence)
									* Math.Cos(dblAng);
								BorePosY = this.m_BoreWZ3
									- Math.Sin(dblAng)
									* (this.m_OIMSCoalBaseInfo.FaceWidth / 2 - this.m_DistFromBasePtForBore - this.m_UseDistence);
							}
							else
							{
								// A positive left control distance is used before the right one;
								// if neither is positive, the position stays (0, 0).
								if(m_MeaInfo.CtrlDisLeftM>0)
								{
									m_DistFromBasePtForBore=m_MeaInfo.CtrlDisLeftM;
									//左值为负，右侧在上
									if ((int)this.m_OIMSCoalBaseInfo.MachineTunnlSide == (int)EnumSide.Left)
									{
										// With the machine-side tunnel on the left the offset is
										// subtracted; otherwise it is added, which mirrors the
										// bore to the other side of the base point.
										BorePosX = this.m_BaseXValue
											- (this.m_OIMSCoalBaseInfo.FaceWidth / 2 - this.m_DistFromBasePtForBore - this.m_UseDistence)
											* Math.Cos(dblAng);
										BorePosY = this.m_BoreWZ3
											- Math.Sin(dblAng)
											* (this.m_OIMSCoalBaseInfo.FaceWidth / 2 - this.m_DistFromBasePtForBore - this.m_UseDistence);
									}
									else
									{
										BorePosX = this.m_BaseXValue
											+ (this.m_OIMSCoalBaseInfo.FaceWidth / 2 - this.m_DistFromBasePtForBore - this.m_UseDistence)
											* Math.Cos(dblAng);
										BorePosY = this.m_BoreWZ3
											+ Math.Sin(dblAng)
											* (this.m_OIMSCoalBaseInfo.FaceWidth / 2 - this.m_DistFromBasePtForBore - this.m_UseDistence);
									}
								}
								else if(m_MeaInfo.CtrlDisRightW>0)
								{
									// Same placement for the right control distance, with the side
									// taken from the wind-side tunnel instead.
									m_DistFromBasePtForBore=m_MeaInfo.CtrlDisRightW;

									//左值为负，右侧在上
									if ((int)this.m_OIMSCoalBaseInfo.WindTunnlSide == (int)EnumSide.Left)
									{
										BorePosX = this.m_BaseXValue
											- (this.m_OIMSCoalBaseInfo.FaceWidth / 2 - this.m_DistFromBasePtForBore - this.m_UseDistence)
											* Math.Cos(dblAng);
										BorePosY = this.m_BoreWZ3
											- Math.Sin(dblAng)
											* (this.m_OIMSCoalBaseInfo.FaceWidth / 2 - this.m_DistFromBasePtForBore - this.m_UseDistence);
									}
									else
									{
										BorePosX = this.m_BaseXValue
											+ (this.m_OIMSCoalBaseInfo.FaceWidth / 2 - this.m_DistFromBasePtForBore - this.m_UseDistence)
											* Math.Cos(dblAng);
										BorePosY = this.m_BoreWZ3
											+ Math.Sin(dblAng)
											* (this.m_OIMSCoalBaseInfo.FaceWidth / 2 - this.m_DistFromBasePtForBore - this.m_UseDistence);
									}
								}
							}
						}
						else
						{
							// Without measurement info, or when BoreFyID is not -1, the position
							// stays (0, 0).
							if (m_MeaInfo != null)
							{
								if (m_MeaInfo.BoreFyID != -1)
								{

								}
								else
								{
									if (m_MeaInfo.MeaPosition == EnumMeaPosition.Bottom)
									{
										BorePosX = this.m_BaseXValue
											- (this.m_OIMSCoalBaseInfo.FaceWidth / 2 - this.m_DistFromBasePtForBore - this.m_UseDistence)
											* Math.Cos(dblAng);
										BorePosY = this.m_BoreWZ3
											- Math.Sin(dblAng)
											* (this.m_OIMSCoalBaseInfo.FaceWidth / 2 - this.m_DistFromBasePtForBore - this.m_UseDistence);
									}
									else if (m_MeaInfo.MeaPosition == EnumMeaPosition.Top)
									{
										// Top and any other position put the bore horizontally at
										// the edge distance plus the used distance left of the
										// base point. Vertically it sits BoreWZ3 above the face
										// bottom, which is BaseY − FaceHeight/2.
										BorePosX = this.m_BaseXValue
											- (m_DistFromBasePtForBore + this.m_UseDistence);
										BorePosY = this.m_BaseYValue
											- this.m_OIMSCoalBaseInfo.FaceHeight / 2 + this.m_Drill.BoreWZ3;
									}
									else
									{
										BorePosX = this.m_BaseXValue
											- (m_DistFromBasePtForBore + this.m_UseDistence);
										BorePosY = this.m_BaseYValue
											- this.m_OIMSCoalBaseInfo.FaceHeight / 2 + this.m_Drill.BoreWZ3;
									}
								}
							}
						}
						// The stored ellipse has radius 1, while the drawn rings use the face-type
						// radius chosen in DrawDrillWithPara.
						double BoreR = 1;
						this.m_DrillElip = FunAddNewDrill(BorePosX, BorePosY, BoreR);
						break;
					case EnumWorkFaceType.Exploitation:
						// Dig-face info looked up by work-face code supplies BottomWith for the
						// Extend case; the heights come from m_OIMSDugFaceInfo, loaded by
						// work-face ID.
						OIMSDugFaceInfo pDugFace = new OIMSDugFaceInfo(this.m_WorkFace.WorkFaceCode);
						if (BoreUseType == 0)
						{
							// Use type 0: the radius is BoreR scaled by 500, and the centre is at
							// X = BaseX + BoreWZ1, Y = BoreWZ3. The local named BoreWZ3 holds
							// BoreWZ1.
							double R1 = this.m_BoreR * 500;
							double BoreWZ3 = this.m_BoreWZ1;
							this.m_DrillElip = FunAddNewDrill(this.m_BaseXValue + BoreWZ3, this.m_BoreWZ3, R1);
						}
						if (BoreUseType == 2 || BoreUseType == 3)
						{
							//二、三天板上打钻
							double XOffSet = 0, YOffset = this.m_BaseYValue;
							// Position: X = BaseX + BoreWZ1, and Y is measured up from the face
							// bottom; for example, LeftHeiht 4 and BoreWZ3 1.5 give Y = BaseY −
							// 0.5. Other measure types leave X at 0 and Y at BaseY.
							if (m_MeaType == EnumBoreMeaType.Position)
							{
								XOffSet = this.m_BaseXValue + this.m_Drill.BoreWZ1;
								YOffset = this.m_BaseYValue - (this.m_OIMSDugFaceInfo.LeftHeiht / 2 - this.m_Drill.BoreWZ3);
							}
							else if (m_MeaType == EnumBoreMeaType.Extend)
							{
								// Needs ZhuanChangEle to be set; the bore goes beyond half the
								// bottom width, on the side of the drill site.
								if (m_EleZuanChang.IsInLeft)
								{
									XOffSet = this.m_BaseXValue - pDugFace.BottomWith / 2 - this.m_Drill.BoreWZ1;
									YOffset = this.m_BaseYValue - (this.m_OIMSDugFaceInfo.LeftHeiht / 2 - this.m_Drill.BoreWZ3);
								}
								else
								{
									XOffSet = this.m_BaseXValue + pDugFace.BottomWith / 2 + this.m_Drill.BoreWZ1;
									YOffset = this.m_BaseYValue - (this.m_OIMSDugFaceInfo.LeftHeiht / 2 - this.m_Drill.BoreWZ3);
								}
							}
							// Kept for DrillXValue and DrillYValue; only this branch sets them.
							this.m_XValue = XOffSet;
							this.m_YValue = YOffset;
							double dbR = 0.1;
							this.m_DrillElip = FunAddNewDrill(XOffSet, YOffset, dbR);
						}
						break;
					case EnumWorkFaceType.Development:
						break;
					case EnumWorkFaceType.Others:
						break;
				}
			}

			// Every constructor assigns m_DrillElip, so it has a centre even when no branch above
			// ran.
			this.DrawDrillWithPara(m_DrillElip.Center.X, m_DrillElip.Center.Y);
		}
		/// <summary>
		/// Returns a circle of radius R centred at the point, given by its bounding box: (10, 5)
		/// with R 1 gives left 9, right 11, bottom 4 and top 6.
		/// </summary>
		private Ellipse FunAddNewDrill(double BorePosX, double BorePosY, double R)
		{
			Ellipse pEllipObj = new EllipseClass();
			pEllipObj.Top = BorePosY + R;
			pEllipObj.Right = BorePosX + R;
			pEllipObj.Bottom = BorePosY - R;
			pEllipObj.Left = BorePosX - R;
			return pEllipObj;
		}
		/// <summary>
		/// 保存绘制的对象到图元图层
		/// </summary>
		/// <param name="NewObj">将要保存的对象</param>
		private void FunSaveNewObjInfo(Recordset CurrRec, Object NewObj, string strDrawingID, string strDispName, EnumOIMSElmentShapeType EleShpType, string strEleID,
				string strWKFaceID, EnumDrawingViewType DViewType, EnumOIMSElementType EleType, EnumDrawingType DType)
		{
			// Nothing is written when the recordset is read-only. Otherwise one new record gets
			// the drawing, element and face IDs, the display name, the view, element and drawing
			// types, and the geometry, and editing ends after the update.
			if (CurrRec.Updatable == true)
			{
				CurrRec.AddNew();
				CurrRec.Fields.Item(ZipOIMSLayerFieldsName.Instance.GetLayerFieldName(EnumShpLayerField.DrawingID)).Value =
						strDrawingID;
				CurrRec.Fields.Item(ZipOIMSLayerFieldsName.Instance.GetLayerFieldName(EnumShpLayerField.EleShpType)).
						Value = EleShpType;
				CurrRec.Fields.Item("DispName").Value =
						strDispName;
				CurrRec.Fields.Item("ElementID").Value =
						strEleID;
				CurrRec.Fields.Item("WKFaceID").Value =
						strWKFaceID;
				CurrRec.Fields.Item("ViewType").Value =
						DViewType;
				CurrRec.Fields.Item("EleType").Value =
						(int)EleType;
				CurrRec.Fields.Item("DWType").Value =
						DType;
				CurrRec.Fields.Item(ZipOIMSLayerFieldsName.Instance.GetLayerFieldName(EnumShpLayerField.AreaShpFieldName)).Value =
						NewObj;
				CurrRec.Update();
				CurrRec.StopEditing();
			}
		}
		/// <summary>
		/// 保存修改后的对象信息
		/// </summary>
		/// <param name="ModifyObj">修改后的几何对象</param>
		/// <param name="EleType">修改图元类型</param>
		/// <param name="EleShpType">修改的图元部分</param>
		private void FunSaveModifyObjInfo(Object ModifyObj, EnumOIMSElementType EleType, EnumOIMSElmentShapeType EleShpType)
		{
			// Matches records on element type and shape type, with the enum values written as
			// integers into the expression, then writes the geometry into the Shape field of the
			// current record.
			Recordset pRec = this.m_CurrLyr.SearchExpression(ZipOIMSLayerFieldsName.Instance.GetLayerFieldName(EnumShpLayerField.EleType) + "=" + (int)EleType +
					" AND " + ZipOIMSLayerFieldsName.Instance.GetLayerFieldName(EnumShpLayerField.EleShpType) + "=" + (int)EleShpType);
			if (pRec.Updatable == true)
			{
				pRec.Edit();
				pRec.Fields.Item("Shape").Value = ModifyObj;
				pRec.Update();
				pRec.StopEditing();
			}
		}
		/// <summary>
		/// 拷贝当前视图中的图元到图元图层
		/// </summary>
		/// <param name="Layers">图元图层列表</param>
		public override void CopyElementCutViewToLayers(SortedList<string, MapLayer> Layers)
		{
			// The indexer throws if the collection has no "CutViewPolygon" layer. The ellipse is
			// saved as an area with the cut-plan view type and the Drill element type, labelled
			// with m_DispText.
			Recordset CutViewRec = Layers["CutViewPolygon"].Records;
			// Passes the element ID and the work face ID of this element.
			this.FunSaveNewObjInfo(CutViewRec, this.m_DrillElip, this.m_ViewBase.DrawingID, this.m_DispText, EnumOIMSElmentShapeType.Area, this.m_ElementID,
					this.m_ViewBase.WorkFaceID, EnumDrawingViewType.CutPlan, EnumOIMSElementType.Drill, this.m_ViewBase.DrawingType);
		}
		#endregion

		#region 方法Override
		public override void DisposeObj()
		{

		}
		#endregion

		#region 方法Protected
		protected override void SaveModifyInfo()
		{

		}
		protected override void SaveNewInfo()
		{
			// Writes the ellipse into m_CurrLyr as a point-type record labelled "DInfo", with the
			// Drill view type and element type None.
			Recordset CurrRec = m_CurrLyr.Records;
			this.FunSaveNewObjInfo(CurrRec, this.m_DrillElip, this.m_ViewBase.DrawingID, "DInfo", EnumOIMSElmentShapeType.Point, this.m_ElementID,
					this.m_ViewBase.WorkFaceID, EnumDrawingViewType.Drill, EnumOIMSElementType.None, this.m_ViewBase.DrawingType);
		}
		#endregion

		#region 方法public

		/// <summary>
		/// 返回钻孔ID列表
		/// </summary>
		/// <param name="strOpLogID"></param>
		/// <returns></returns>
		public static SortedList<int, int> FunGetDrillIDCol(string strOpLogID)
		{
			// Keys are 0, 1, 2… in read order, and values are the BoreIDs for the operation log.
			// With no ORDER BY, rows come in whatever order the server returns them. Any error
			// yields an empty list.
			SortedList<int, int> pDrllIDCol = new SortedList<int, int>(0);
			int i = 0;
			SqlConnection sqlConn = new SqlConnection(MSRPBaseConfig.Instance.MSRPSdeDBConnString);
			SqlCommand sqlComm = sqlConn.CreateCommand();
			try
			{
				sqlComm.CommandText = "SELECT BoreID FROM "+ZipClassName.GetLayerFullName(EnumLayerName.DrillSite)
						+ " WHERE OperationLogID=@OperationLogID";
				// The log ID is sent as NVarChar; a null value becomes an empty string.
				sqlComm.Parameters.Add("@OperationLogID", SqlDbType.NVarChar).Value = strOpLogID ?? "";
				sqlConn.Open();
				SqlDataReader pDReader = sqlComm.ExecuteReader();
				while (pDReader.Read())
				{
					pDrllIDCol.Add(i, (int)pDReader["BoreID"]);
					i++;
				}
				sqlConn.Close();
				return pDrllIDCol;
			}
			catch
			{
				return new SortedList<int, int>(0);
			}
		}
		#endregion

		public double TunnBottonWidthProp
		{
			get { return this.m_TunBottomWid; }
			set { this.m_TunBottomWid = value; }
		}
		public double DistFromBottomTunnProp
		{
			get { return this.m_DistFromBottomTunn; }
			set { this.m_DistFromBottomTunn = value; }
		}
		/// <summary>
		/// Read by FunAddDrill; the PositionFY case can replace it with a control distance.
		/// </summary>
		public double DistFromBasePtForBore
		{
			get { return this.m_DistFromBasePtForBore; }
			set { this.m_DistFromBasePtForBore = value; }
		}
		public Recordset SeleTunnEleRec
		{
			get { return m_SeleTunnEleRec; }
			set { this.m_SeleTunnEleRec = value; }
		}
		/// <summary>
		/// Stays 0 unless FunAddDrill handled an exploitation face with use type 2 or 3.
		/// </summary>
		public double DrillXValue
		{
			get { return this.m_XValue; }
		}
		public double DrillYValue
		{
			get { return this.m_YValue; }
		}
		/// <summary>
		/// Set before Draw to change which placement formula FunAddDrill uses.
		/// </summary>
		public EnumBoreMeaType BoreMeaType
		{
			get { return this.m_MeaType; }
			set { this.m_MeaType = value; }
		}
		/// <summary>
		/// Required before drawing an exploitation bore of use type 2 or 3 with the Extend measure
		/// type, since it decides which side the bore goes on.
		/// </summary>
		public ZuanChCutViewElement ZhuanChangEle
		{
			get { return m_EleZuanChang; }
			set { m_EleZuanChang = value; }
		}
		public double DrawingTunnlLong
		{
			get { return this.m_DrawingTunnlLong; }
			set { this.m_DrawingTunnlLong = value; }
		}
		private ZuanChCutViewElement m_EleZuanChang;
		private MOGeometrySelector m_GeoSelector;
    }
}
