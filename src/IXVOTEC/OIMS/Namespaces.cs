// Namespaces that files import but take no type from.
namespace IXVOTEC.OIMS.GISCore { }
namespace IXVOTEC.OIMS.ProduceCode { }
namespace IXVOTEC.OIMS.DataBase { }
namespace IXVOTEC.OIMS.Data { }
namespace IXVOTEC.OIMS.CommonApplication { }
namespace IXVOTEC.OIMS.BaseEnum { }
namespace IXVOTEC.OIMS.UtilityLib { }
namespace IXVOTEC.OIMS.SystemConfigs { }
namespace IXVOTEC.OIMS.Resource { }
namespace IXVOTEC.OIMS.GuiAnalyst { }
namespace IXVOTEC.OIMS.GuiAnalysis { }
namespace IXVOTEC.OIMS.BLL { }
namespace IXVOTEC.OIMS.Analysis { }
namespace utilities { }
