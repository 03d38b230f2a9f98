// The page's part: shows OIMSActiveXMain in a Form and makes the calls that a page's script makes,
// given on the command line in order, one call or property setting to an argument, for example
//   OIMSHost.exe "UserID=admin" "InitParameter F001" "FunSetFVCPara 0 1 1 admin" "LoadInput 10"
// The user then works in the window as on the page.
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using IXVOTEC.OIMS.Drawing;

namespace IXVOTEC.OIMS.Host
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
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
                {
                    try
                    {
                        Console.WriteLine(strCall + " -> " + FunCall(pMain, strCall));
                    }
                    catch (Exception ex)
                    {
                        Exception pInner = ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex;
                        Console.WriteLine(strCall + " -> " + pInner.GetType().Name + ": " + pInner.Message);
                    }
                }
            };
            Application.Run(pForm);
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
            MethodInfo pMethod = pType.GetMethods().First(m => m.Name == strParts[0] && m.GetParameters().Length == strParts.Length - 1
                && m.GetParameters().All(p => !p.ParameterType.IsInterface && !p.ParameterType.IsByRef));
            ParameterInfo[] pParas = pMethod.GetParameters();
            object[] pValues = new object[pParas.Length];
            for (int i = 0; i < pParas.Length; i++)
                pValues[i] = FunConvert(strParts[i + 1], pParas[i].ParameterType);
            object pResult = pMethod.Invoke(pTarget, pValues);
            return pMethod.ReturnType == typeof(void) ? "done" : pResult;
        }

        private static object FunConvert(string strValue, Type pType)
        {
            if (pType.IsEnum) return Enum.Parse(pType, strValue);
            return Convert.ChangeType(strValue, pType);
        }
    }
}
