/*
 * Point and multi-part line geometry held in plain [Serializable] classes; the shape base class
 * turns a line into bytes through OIMSAPI for storage. Because the classes are serialized,
 * renaming or changing the types of their private fields can stop bytes that are already stored
 * from decoding.
 */
using System;
using System.Collections.Generic;

namespace IXVOTEC.OIMS.Base
{
    /// <summary>
    /// 三维点,可二进制序列化后存入数据库
    /// </summary>
    [Serializable]
    public class OIMSPoint
    {
        private double m_X;
        private double m_Y;
        private double m_Z;

        /// <summary>
        /// The parameterless constructor leaves all three coordinates at 0.
        /// </summary>
        public OIMSPoint()
        {
        }

        public OIMSPoint(double X, double Y, double Z)
        {
            m_X = X;
            m_Y = Y;
            m_Z = Z;
        }

        public double XValue
        {
            get { return m_X; }
            set { m_X = value; }
        }

        public double YValue
        {
            get { return m_Y; }
            set { m_Y = value; }
        }

        public double ZValue
        {
            get { return m_Z; }
            set { m_Z = value; }
        }
    }

    /// <summary>
    /// 多段线:外层键为部分序号,内层键为顶点序号,均从0开始
    /// </summary>
    [Serializable]
    public class OIMSGeometeryLine
    {
        /// <summary>
        /// Maps part index to vertex index to point. SortedList keeps both levels in index order,
        /// whatever order the points were added in.
        /// </summary>
        private SortedList<int, SortedList<int, OIMSPoint>> m_Vertics = new SortedList<int, SortedList<int, OIMSPoint>>(0);

        public OIMSGeometeryLine()
        {
        }

        public SortedList<int, SortedList<int, OIMSPoint>> ProVertics
        {
            get { return m_Vertics; }
            set { m_Vertics = value; }
        }
    }
}
