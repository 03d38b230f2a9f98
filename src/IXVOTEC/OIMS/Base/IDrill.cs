using System;

namespace IXVOTEC.OIMS.Base
{
    /// <summary>
    /// 钻孔接口（一个钻孔的施工参数）
    /// </summary>
    public interface IDrill
    {
        /// <summary>
        /// 钻孔编号（钻孔表的主键）
        /// </summary>
        int BoreID { get; }
        /// <summary>
        /// 施工编号（组内的孔号）
        /// </summary>
        int BoreNum { get; }
        string BoreName { get; }
        /// <summary>
        /// 钻孔组编号
        /// </summary>
        int GroupNum { get; }
        /// <summary>
        /// 循环记录号
        /// </summary>
        int OperationLogID { get; }
        string WorkFaceCode { get; }
        /// <summary>
        /// 施工班次
        /// </summary>
        string Class { get; }
        /// <summary>
        /// 施工日期
        /// </summary>
        DateTime BoreDate { get; }
        /// <summary>
        /// 孔径
        /// </summary>
        double BoreR { get; }
        /// <summary>
        /// 孔深
        /// </summary>
        double BoreDepth { get; }
        /// <summary>
        /// 倾角
        /// </summary>
        double BoreQJ { get; }
        /// <summary>
        /// 与中线夹角
        /// </summary>
        double BoreJJ { get; set; }
        /// <summary>
        /// 距后视点距离
        /// </summary>
        double ViewPoint { get; }
        /// <summary>
        /// 距中线的距离
        /// </summary>
        double BoreWZ1 { get; }
        /// <summary>
        /// 距底板的距离
        /// </summary>
        double BoreWZ3 { get; }
        /// <summary>
        /// 距机巷或风巷的距离（采煤面）
        /// </summary>
        double BoreWZ4 { get; }
        /// <summary>
        /// 孔间距
        /// </summary>
        double BoreSpace { get; }
        /// <summary>
        /// 定位基准：0为机巷，其他为风巷
        /// </summary>
        int MTunnDirection { get; }

        /// <summary>
        /// 钻孔到基准孔的累计孔间距
        /// </summary>
        double FunGetUseDistFromBase(IWorkFace pWorkFace);
        /// <summary>
        /// 钻孔施工当天工作面的推进距离
        /// </summary>
        double GetCurrentDigDistence(IWorkFace pWorkFace);
    }
}
