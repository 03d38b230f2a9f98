/*
 * Keeps the highlight events it adds to a map's tracking layer in a list, so they can be taken off
 * one at a time or all at once. Points are drawn with symbol 1, lines with symbol 4 or a symbol
 * index given by the caller. FunGetFeedBackShape hands back the line behind an event with its last
 * point trimmed, and returns null for other shapes or on any error.
 */
using System.Collections.Generic;
using ESRI.MapObjects2.Core;
using System.Windows.Forms;


namespace IXVOTEC.OIMS.Drawing
{
    public class MOGeometrySelector

    {
        private AxMap m_ViewMap;

        private List<GeoEvent> m_SelectEVENT = new List<GeoEvent>(0);


        public MOGeometrySelector(ref AxMap pMap)
        {
            m_ViewMap = pMap;
        }


        //选择图元，添加至选择列表
        public GeoEvent AddSelectPnt(Point pPnt)
        {
            GeoEvent EVENT = ((IMoTrackingLayer)m_ViewMap.TrackingLayer).AddEvent(pPnt,1);

            m_SelectEVENT.Add(EVENT);
            return EVENT;
        }


        //选择图元，添加至选择列表 
        public GeoEvent AddSelectLine(Line pLine)
        {
            GeoEvent EVENT = ((IMoTrackingLayer)m_ViewMap.TrackingLayer).AddEvent(pLine, 4);

            m_SelectEVENT.Add(EVENT);
            return EVENT;
        }


         //选择图元，添加至选择列表 
        public GeoEvent AddSelectLine(Line pLine,int SysIndex)
        {
            try
            {
                if (pLine == null)
                {
                    // A null line only shows a message; AddEvent is still attempted, and any
                    // exception makes the method return null without adding to the list.
                    MessageBox.Show("Line is null");

                }


                GeoEvent EVENT = ((IMoTrackingLayer)m_ViewMap.TrackingLayer).AddEvent(pLine, SysIndex);

                m_SelectEVENT.Add(EVENT);
                return EVENT;
            }
            catch
            {
                return null;
            }
        }

        //从当前选择列表去除选择图元
        public void   RemoveEvent(GeoEvent pEvent)
        {
            try
            {
                // The list entry goes first, so if the tracking-layer removal throws, the event is
                // out of the list but may stay on the map; errors are swallowed.
                m_SelectEVENT.Remove(pEvent);

                ((IMoTrackingLayer)m_ViewMap.TrackingLayer).RemoveEvent(((IMoGeoEvent)pEvent).index);
            }
            catch
            {
            }
        }

        //清除所有选择
        public void ClearAllSelect()
        {
            // Each removal has its own try, so one failing event does not stop the rest; the list
            // is emptied afterwards either way.
            for (int i = 0; i < m_SelectEVENT.Count; i++)
                try
                {
                    ((IMoTrackingLayer)m_ViewMap.TrackingLayer).RemoveEvent(((IMoGeoEvent)m_SelectEVENT[i]).index);
                }
                catch
                {

                }

            m_SelectEVENT.Clear();
        }

        //捕获
        public object FunGetFeedBackShape(GeoEvent pGeo)
        {
            try
            {
                if (pGeo==null)
                {
                    return null;
                }
             object EventShp;
            EventShp = null;

            if (((IMoGeoEvent)pGeo).shape is Line)
            {
                EventShp = FunGetFeedbackLineShape(pGeo);
            }

            return EventShp;


            }
            catch
            {
                return null;
            }
        }

        
     
       

        //获取捕获线
        private Line FunGetFeedbackLineShape(GeoEvent pGeo)
        {
            try
            {
                Line _Line = ((Line)((IMoGeoEvent)pGeo).shape);

                Points _Points = ((Points)((IMoParts)((IMoLine)_Line).Parts).Item(0));
                // The last point is dropped only when the first part has more than two points:
                // four points become three, while a two-point line is returned as it is.
                if (((IMoPoints)_Points).Count > 2)
                {
                    ((IMoPoints)_Points).Remove(((IMoPoints)_Points).Count - 1);
                }
              
                

                return _Line;
            }
            catch
            {
                return null;
            }
        }
    }//end Class
}//end namespace
