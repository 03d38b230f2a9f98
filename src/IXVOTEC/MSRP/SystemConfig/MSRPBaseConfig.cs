using System;
using System.Configuration;
using System.IO;

namespace IXVOTEC.MSRP.SystemConfig
{
    /// <summary>
    /// 系统配置. The settings are read from the configuration file that ships beside the library
    /// (connectionStrings "MSRPSdeDBConnString", appSettings "WorkSpacePath").
    /// </summary>
    public class MSRPBaseConfig
    {
        // Names of the connection string and of the workspace setting in the file.
        private const string CConnStringName = "MSRPSdeDBConnString";
        private const string CWorkSpaceKey = "WorkSpacePath";
        private const string CDefaultConfigFile = "app.config";

        private static MSRPBaseConfig m_Instance = null;
        private static readonly object m_Lock = new object();

        private string m_MSRPSdeDBConnString = "";
        private string m_WorkSpacePath = "";

        private MSRPBaseConfig() { }

        /// <summary>
        /// Reads pConfigFileName. A relative name is looked up in the library's folder first, then
        /// in the application's folder and the current directory. It runs from a static
        /// constructor, so it never throws: a missing or unreadable file leaves an empty connection
        /// string and the default workspace. An existing configuration is kept unless pIsReLoad
        /// is true.
        /// </summary>
        public static void InitOIMSConfig(string pConfigFileName, bool pIsReLoad)
        {
            lock (m_Lock)
            {
                if (m_Instance != null && !pIsReLoad) return;
                MSRPBaseConfig pConfig = new MSRPBaseConfig();
                pConfig.FunLoad(pConfigFileName);
                m_Instance = pConfig;
            }
        }

        /// <summary>The loaded configuration; the default file is read on first use if no one has.</summary>
        public static MSRPBaseConfig Instance
        {
            get
            {
                if (m_Instance == null) InitOIMSConfig(CDefaultConfigFile, false);
                return m_Instance;
            }
        }

        /// <summary>SQL Server connection string (System.Data.SqlClient).</summary>
        public string MSRPSdeDBConnString
        {
            get { return m_MSRPSdeDBConnString; }
        }

        /// <summary>Map workspace folder: absolute, ending with a directory separator.</summary>
        public string WorkSpacePath
        {
            get { return m_WorkSpacePath; }
        }

        /// <summary>The folder of the library assembly (the current directory if it has none).</summary>
        private static string ProLibraryPath
        {
            get
            {
                try
                {
                    string pLocation = typeof(MSRPBaseConfig).Assembly.Location;
                    if (!string.IsNullOrEmpty(pLocation))
                        return Path.GetDirectoryName(pLocation);
                }
                catch { }
                return Directory.GetCurrentDirectory();
            }
        }

        private static string FunFindFile(string pFileName)
        {
            if (string.IsNullOrEmpty(pFileName)) pFileName = CDefaultConfigFile;
            if (Path.IsPathRooted(pFileName)) return File.Exists(pFileName) ? pFileName : "";
            // The library's folder, the application's folder (a test runner may run a shadow copy
            // of the library), then the current directory.
            string[] pDirs = { ProLibraryPath, AppDomain.CurrentDomain.BaseDirectory, Directory.GetCurrentDirectory() };
            foreach (string pDir in pDirs)
            {
                if (string.IsNullOrEmpty(pDir)) continue;
                string pPath = Path.Combine(pDir, pFileName);
                if (File.Exists(pPath)) return Path.GetFullPath(pPath);
            }
            return "";
        }

        private void FunLoad(string pFileName)
        {
            string pWorkSpace = "Workspace";
            string pBaseDir = ProLibraryPath;
            try
            {
                string pFilePath = FunFindFile(pFileName);
                if (pFilePath != "")
                {
                    pBaseDir = Path.GetDirectoryName(pFilePath);
                    ExeConfigurationFileMap pMap = new ExeConfigurationFileMap();
                    pMap.ExeConfigFilename = pFilePath;
                    Configuration pConfig = ConfigurationManager.OpenMappedExeConfiguration(pMap, ConfigurationUserLevel.None);
                    ConnectionStringSettings pConn = pConfig.ConnectionStrings.ConnectionStrings[CConnStringName];
                    if (pConn != null)
                        m_MSRPSdeDBConnString = pConn.ConnectionString;
                    else if (pConfig.AppSettings.Settings[CConnStringName] != null)
                        m_MSRPSdeDBConnString = pConfig.AppSettings.Settings[CConnStringName].Value;
                    KeyValueConfigurationElement pItem = pConfig.AppSettings.Settings[CWorkSpaceKey];
                    if (pItem != null && pItem.Value.Trim() != "")
                        pWorkSpace = pItem.Value.Trim();
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("读取配置文件失败: " + ex.Message);
            }
            // A relative workspace is taken from the folder of the file (the library's folder). The
            // code joins file names to it without a separator, so it always ends with one.
            string pDir = Path.GetFullPath(Path.Combine(pBaseDir, pWorkSpace));
            if (!pDir.EndsWith(Path.DirectorySeparatorChar.ToString()) && !pDir.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
                pDir += Path.DirectorySeparatorChar;
            m_WorkSpacePath = pDir;
        }
    }
}
