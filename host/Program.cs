// The page's part: shows OIMSActiveXMain in a Form and makes the calls that a page's script makes,
// given on the command line in order, one call or property setting to an argument, for example
//   OIMSHost.exe "UserID=admin" "InitParameter F001" "FunSetFVCPara 0 1 1 admin" "LoadInput 10"
// The user then works in the window as on the page; further calls are read one a line from the
// standard input.
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using IXVOTEC.OIMS.Base;
using IXVOTEC.OIMS.Drawing;

namespace IXVOTEC.OIMS.Host
{
    static class Program
    {
        private static string m_WorkFaceCode = "";

        [STAThread]
        static void Main(string[] args)
        {
            // The page runs in the Chinese browser of the mine's machines; dates are read in its culture.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("zh-CN");
            Application.EnableVisualStyles();
            Form pForm = new Form();
            pForm.Text = "OIMS";
            pForm.Width = 1200;
            pForm.Height = 800;
            OIMSActiveXMain pMain = new OIMSActiveXMain();
            pMain.Dock = DockStyle.Fill;
            pForm.Controls.Add(pMain);
            pForm.Shown += delegate
            {
                foreach (string strCall in args)
                    FunCallAndShow(pMain, strCall);
                // Later calls, as the page's buttons make them while the user works, come one a line
                // on the standard input.
                new System.Threading.Thread(delegate ()
                {
                    string strLine;
                    while ((strLine = Console.ReadLine()) != null)
                    {
                        string strCall = strLine.Trim();
                        if (strCall != "") pForm.BeginInvoke((MethodInvoker)delegate { FunCallAndShow(pMain, strCall); });
                    }
                }) { IsBackground = true }.Start();
            };
            Application.Run(pForm);
        }

        private static void FunCallAndShow(object pTarget, string strCall)
        {
            try
            {
                Console.WriteLine(strCall + " -> " + FunCall(pTarget, strCall));
            }
            catch (Exception ex)
            {
                Exception pInner = ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex;
                Console.WriteLine(strCall + " -> " + pInner.GetType().Name + ": " + pInner.Message);
            }
        }

        /// <summary>
        /// Makes one call "Name=value" (a property) or "Method arg ..." (a method) on the control.
        /// </summary>
        public static object FunCall(object pTarget, string strCall)
        {
            Type pType = pTarget.GetType();
            int nEqual = strCall.IndexOf('=');
            if (nEqual > 0 && strCall.IndexOf(' ') < 0)
            {
                PropertyInfo pProperty = pType.GetProperty(strCall.Substring(0, nEqual));
                pProperty.SetValue(pTarget, FunConvert(strCall.Substring(nEqual + 1), pProperty.PropertyType), null);
                return "set";
            }
            string[] strParts = strCall.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // Overloads are named as COM names them for a page: Name, Name_2, Name_3 in the order declared.
            string strName = strParts[0];
            int nOverload = 1;
            int nMark = strName.LastIndexOf('_');
            if (nMark > 0 && int.TryParse(strName.Substring(nMark + 1), out nOverload)) strName = strName.Substring(0, nMark);
            else nOverload = 1;
            MethodInfo pMethod = pType.GetMethods().Where(m => m.Name == strName).Skip(nOverload - 1)
                .First(m => m.GetParameters().Length == strParts.Length - 1);
            ParameterInfo[] pParas = pMethod.GetParameters();
            if (strName == "InitParameter" && strParts.Length == 2) m_WorkFaceCode = strParts[1];
            object[] pValues = new object[pParas.Length];
            for (int i = 0; i < pParas.Length; i++)
                pValues[i] = FunConvert(strParts[i + 1], pParas[i].ParameterType.IsByRef ? pParas[i].ParameterType.GetElementType() : pParas[i].ParameterType);
            object pResult = pMethod.Invoke(pTarget, pValues);
            // A ref argument is shown with the value that the call gave back.
            string strRefs = string.Concat(pParas.Where(p => p.ParameterType.IsByRef).Select(p => " " + p.Name + "=" + pValues[p.Position]));
            return (pMethod.ReturnType == typeof(void) ? "done" : Convert.ToString(pResult)) + strRefs;
        }

        private static object FunConvert(string strValue, Type pType)
        {
            if (pType.IsEnum) return Enum.Parse(pType, strValue);
            if (pType == typeof(Guid)) return new Guid(strValue);
            // A page hands over the objects it got from the control: here a drawing is given by its
            // ID, and a bore group by "GroupID,CirLogID" of the work face last chosen.
            if (pType.IsAssignableFrom(typeof(OIMSDrawing))) return new OIMSDrawing(strValue);
            if (pType == typeof(FVCInfo))
            {
                string[] strIDs = strValue.Split(',');
                return new FVCInfo(int.Parse(strIDs[0]), int.Parse(strIDs[1]), new WorkFaceBase(m_WorkFaceCode));
            }
            return Convert.ChangeType(strValue, pType);
        }
    }
}
