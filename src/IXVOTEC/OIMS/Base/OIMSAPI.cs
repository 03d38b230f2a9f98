/*
 * Static helpers with no shared state: GDI+ image scaling, binary serialization between objects
 * and byte arrays, whole-file byte reads and writes, 2D point rotation and line parameters, and a
 * database lookup of shift names. ZoomToImage, ConvertObjToByts, ConvertBytesToObj and
 * ConvertBytesToFile return null or false on null input instead of throwing. ConvertFileToByes and
 * GetWorkClassNameList let exceptions through.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using IXVOTEC.MSRP.SystemConfig;
using IXVOTEC.MSRP.ZipName;
using IXVOTEC.OIMS.MetadataLib;

namespace IXVOTEC.OIMS.Base
{
    /// <summary>
    /// 公共函数: 图像缩放、对象与字节的序列化、文件与字节互转、点的旋转和线段参数、施工班次
    /// </summary>
    public static class OIMSAPI
    {
        /// <summary>
        /// 将图像缩放到给定的高和宽(注意高在前)。原图为空或尺寸不大于0时返回null
        /// </summary>
        public static Image ZoomToImage(int Height, int Width, Image SrcImage)
        {
            if (SrcImage == null || Height <= 0 || Width <= 0)
            {
                return null;
            }
            // Bitmap takes the width first, the reverse of this method's parameters. For example,
            // ZoomToImage(100, 200, img) gives an image 200 wide and 100 high. The caller owns the
            // returned bitmap.
            Bitmap pImage = new Bitmap(Width, Height);
            using (Graphics g = Graphics.FromImage(pImage))
            {
                // Drawing into the full target rectangle stretches the source to that size without
                // keeping its aspect ratio.
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                g.DrawImage(SrcImage, 0, 0, Width, Height);
            }
            return pImage;
        }

        /// <summary>
        /// 将可序列化对象二进制序列化为字节;对象为null时返回null
        /// </summary>
        public static byte[] ConvertObjToByts(object Obj)
        {
            if (Obj == null)
            {
                return null;
            }
            using (MemoryStream ms = new MemoryStream())
            {
                // BinaryFormatter needs the whole object graph to be serializable; a member that
                // is not makes Serialize throw.
                new BinaryFormatter().Serialize(ms, Obj);
                // ToArray copies the written bytes out before the stream is disposed.
                return ms.ToArray();
            }
        }

        /// <summary>
        /// 将ConvertObjToByts得到的字节反序列化为对象;字节为空时返回null
        /// </summary>
        public static object ConvertBytesToObj(byte[] Bytes)
        {
            // An empty array counts the same as null, so deserialization is never attempted on
            // zero bytes.
            if (Bytes == null || Bytes.Length == 0)
            {
                return null;
            }
            using (MemoryStream ms = new MemoryStream(Bytes))
            {
                return new BinaryFormatter().Deserialize(ms);
            }
        }

        /// <summary>
        /// 读取文件的全部字节
        /// </summary>
        public static byte[] ConvertFileToByes(string strFilePath)
        {
            // Throws as File.ReadAllBytes does, for example when the file is missing.
            return File.ReadAllBytes(strFilePath);
        }

        /// <summary>
        /// 将字节写入文件(覆盖);字节为空或写入失败时返回false
        /// </summary>
        public static bool ConvertBytesToFile(byte[] Bytes, string strFilePath)
        {
            try
            {
                if (Bytes == null)
                {
                    return false;
                }
                // Creates the file or overwrites it entirely.
                File.WriteAllBytes(strFilePath, Bytes);
                return true;
            }
            catch
            {
                // Any failure, such as a bad path or denied access, is reported only as false.
                return false;
            }
        }

        /// <summary>
        /// 点(x,y)绕中心(cx,cy)逆时针旋转Angle度,结果写入rx,ry
        /// </summary>
        public static void RotatePnt(double x, double y, double cx, double cy, double Angle, ref double rx, ref double ry)
        {
            // Shifts the point to the centre, applies the rotation matrix and shifts back.
            // Example: (1,0) rotated about (0,0) by 90 degrees uses cos 0 and sin 1, giving rx = 0
            // and ry = 1, up to rounding.
            double dRad = Angle * Math.PI / 180.0;
            double dx = x - cx;
            double dy = y - cy;
            rx = cx + dx * Math.Cos(dRad) - dy * Math.Sin(dRad);
            ry = cy + dx * Math.Sin(dRad) + dy * Math.Cos(dRad);
        }

        /// <summary>
        /// 由两点(x1,y1)、(x0,y0)求直线y=kx+b的参数:x2得斜率k,y2得截距b。竖直线时k为无穷大,b为NaN
        /// </summary>
        public static void GetParaByTwoPnt(double x1, double y1, double x0, double y0, ref double x2, ref double y2)
        {
            // Example: (x1,y1)=(0,1) and (x0,y0)=(2,5) give k = (5-1)/(2-0) = 2 and b = 1 - 2*0 =
            // 1.
            x2 = (y0 - y1) / (x0 - x1);
            y2 = (x0 == x1) ? double.NaN : y1 - x2 * x1;
        }

        /// <summary>
        /// 线段方位角(弧度):从(x1,y1)走向(x0,y0)时与水平方向的夹角,向上为正,取值[-PI/2,PI/2]。
        /// 调用者按x的走向决定水平分量的正负,竖直向上的线段得PI/2
        /// </summary>
        public static double FunGetRealVertic(double x0, double y0, double x1, double y1)
        {
            // The absolute x difference folds both horizontal directions together. From (0,0) to
            // (3,3) and from (0,0) to (-3,3) both give Atan2(3,3) = PI/4, and a downward segment
            // gives a negative angle.
            return Math.Atan2(y0 - y1, Math.Abs(x0 - x1));
        }

        /// <summary>
        /// 施工班次列表(键为班次编号,值为班次名称)。FaceType为空的班次适用于所有工作面类型,
        /// 同一编号有该类型专有的名称时以专有名称为准
        /// </summary>
        public static SortedList<int, string> GetWorkClassNameList(EnumWorkFaceType pWorkFaceType)
        {
            SortedList<int, string> pList = new SortedList<int, string>();
            string strTable = ZipClassName.GetLayerFullName(EnumLayerName.WorkClass);
            // The using blocks dispose the connection and the reader even if reading throws.
            using (SqlConnection pConn = new SqlConnection(MSRPBaseConfig.Instance.MSRPSdeDBConnString))
            {
                SqlCommand pComm = new SqlCommand("SELECT ClassID, ClassName FROM " + strTable +
                    " WHERE FaceType=@FaceType OR FaceType IS NULL ORDER BY FaceType, ClassID", pConn);
                // The FaceType column is compared with the enum's integer value.
                pComm.Parameters.Add("@FaceType", SqlDbType.Int).Value = (int)pWorkFaceType;
                pConn.Open();
                using (SqlDataReader pReader = pComm.ExecuteReader())
                {
                    while (pReader.Read())
                    {
                        // 通用班次(FaceType为空)排在前面,专有名称随后覆盖同一编号
                        pList[Convert.ToInt32(pReader["ClassID"])] = Convert.ToString(pReader["ClassName"]);
                    }
                }
            }
            return pList;
        }
    }
}
