// The operations of the stand-in Cosmo server (see Program.cs for its folder and settings): answers computed from
// its folder, its settings and the machine it runs on.
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Xml;
using VALLAREX.Cosmo.Interop;
using VALLAREX.Utils;
using VALLAREX.Utils.Computer;

namespace CosmoServer
{
    public class CosmoServices : ISystemServicesService, IDebugInterfaceService, ILicenseServicesService, IClientServicesService,
        IUserServicesService, IStudioServicesService, IWebServicesService, IPostgreSQLServicesService, IWKIStream1Service
    {
        private readonly string m_Folder;
        private readonly XmlElement m_Settings;
        private readonly object m_Lock = new object();
        private static readonly string[] SmartLicenceParameters = { "activationsmart", "serversmart", "trialperiodsmart", "forcedsmart", "forcedpremium", "setupsmart" };
        private readonly Dictionary<string, KeyValuePair<string, long>> m_Chunks = new Dictionary<string, KeyValuePair<string, long>>();

        public CosmoServices(string folder)
        {
            m_Folder = folder;
            XmlDocument settings = new XmlDocument();
            string file = Path.Combine(folder, "cosmoserver.xml");
            if (File.Exists(file))
                settings.Load(file);
            else
                settings.LoadXml("<cosmoserver/>");
            m_Settings = settings.DocumentElement;
        }

        public string BaseAddress
        {
            get { return Setting("baseaddress", "bpointds"); }
        }

        private string Setting(string name, string defaultValue)
        {
            string value = m_Settings.GetAttribute(name);
            return value == "" ? defaultValue : value;
        }

        private void Called(string operation)
        {
            lock (m_Lock)
                File.AppendAllText(Path.Combine(m_Folder, "calls.log"), operation + Environment.NewLine);
        }

        private string Pinged(string contract, string pIn)
        {
            Called(contract + ".Ping");
            return pIn;
        }

        // ---- ISystemServices (and its IServerPathInfo) ----

        string ISystemServicesService.Ping(string pIn)
        {
            return Pinged("ISystemServices", pIn);
        }

        public string GetServerParameter(string keyName, string attributeName)
        {
            Called("ISystemServices.GetServerParameter");
            // The DS-SMART licence and trial settings are never answered: no trial or forced configuration is open.
            if (Array.IndexOf(SmartLicenceParameters, attributeName.ToLowerInvariant()) >= 0)
                return "";
            foreach (XmlElement parameter in m_Settings.SelectNodes("parameter"))
            {
                if (string.Equals(parameter.GetAttribute("key"), keyName, StringComparison.OrdinalIgnoreCase)
                    && string.Equals(parameter.GetAttribute("attribute"), attributeName, StringComparison.OrdinalIgnoreCase))
                    return parameter.GetAttribute("value");
            }
            return "";
        }

        public int WriteTempiAdempimenti(string _bpspGUID, long ticksRilevazione, string _idTrademark, string _idStudio, string _idOperatore, string _operationType,
            string _customerID, string _serviceID, string _operationGroup, string _terminalID, string _windowsMachine, string _windowsUser, bool _onlineMode)
        {
            Called("ISystemServices.WriteTempiAdempimenti");
            string row = string.Join("|", _bpspGUID, new DateTime(ticksRilevazione).ToString("yyyy-MM-dd HH:mm:ss"), _idTrademark, _idStudio, _idOperatore,
                _operationType, _customerID, _serviceID, _operationGroup, _terminalID, _windowsMachine, _windowsUser, _onlineMode);
            lock (m_Lock)
                File.AppendAllText(Path.Combine(m_Folder, "tempiadempimenti.txt"), row + Environment.NewLine);
            return 1;
        }

        public string GetBpointServerName()
        {
            Called("IServerPathInfo.GetBpointServerName");
            return Environment.MachineName;
        }

        public OperatingSystemFamily GetBPointServerOperatingSystem()
        {
            Called("IServerPathInfo.GetBPointServerOperatingSystem");
            return OwnOperatingSystem();
        }

        public OperatingSystemFamily GetCobolServerOperatingSystem()
        {
            // The Cobol server of this stand-in is the machine it runs on.
            Called("IServerPathInfo.GetCobolServerOperatingSystem");
            return OwnOperatingSystem();
        }

        public string GetCobolServerName()
        {
            Called("IServerPathInfo.GetCobolServerName");
            return Environment.MachineName;
        }

        public string GetServerPath(PathCodes pPathCode)
        {
            // The folders of the server's installation, as its settings name them: <path code="COBOL_SETUP_REMOTO" value="..."/>.
            Called("IServerPathInfo.GetServerPath");
            foreach (XmlElement path in m_Settings.SelectNodes("path"))
            {
                if (path.GetAttribute("code") == pPathCode.ToString())
                    return path.GetAttribute("value");
            }
            return "";
        }

        private static OperatingSystemFamily OwnOperatingSystem()
        {
            switch (Environment.OSVersion.Platform)
            {
                case PlatformID.Win32NT:
                case PlatformID.Win32Windows:
                    return OperatingSystemFamily.WINDOWS;
                case PlatformID.Unix:
                    return OperatingSystemFamily.LINUX;
                default:
                    return OperatingSystemFamily.UNKNOWN;
            }
        }

        // ---- IDebugInterface ----

        public void PingInfo(out bool ping, out int pingInterval)
        {
            Called("IDebugInterface.PingInfo");
            ping = bool.Parse(Setting("ping", "true"));
            pingInterval = int.Parse(Setting("pinginterval", "120"));
        }

        // ---- ILicenseServices: the licence server always refuses ----

        string ILicenseServicesService.Ping(string pIn)
        {
            return Pinged("ILicenseServices", pIn);
        }

        public string ReadSistInfoCode(SistInfoCode pSistInfoCode)
        {
            Called("ILicenseServices.ReadSistInfoCode");
            return pSistInfoCode.ToString();
        }

        public string ReadModuleInformationByName(LicenseProductType productName, ref LicenseAccount pLicenseAccount, string pSistInfName, string pModuleName, int pVariablePos)
        {
            Called("ILicenseServices.ReadModuleInformationByNameEx");
            return Refuse(pLicenseAccount);
        }

        public string ReadServiceInformationByName(LicenseProductType productName, ref LicenseAccount pLicenseAccount, string pService, int pParameter)
        {
            Called("ILicenseServices.ReadServiceInformationByNameEx");
            return Refuse(pLicenseAccount);
        }

        private static string Refuse(LicenseAccount pLicenseAccount)
        {
            pLicenseAccount._licenseStatus.HardwareKeyErrCode = -110;
            pLicenseAccount._licenseStatus.HardwareKeyErrDesc = "Licenza non trovata";
            return "";
        }

        // ---- IClientServices ----

        string IClientServicesService.Ping(string pIn)
        {
            return Pinged("IClientServices", pIn);
        }

        public DataSet GetMenuData()
        {
            Called("IClientServices.GetMenuData");
            DataSet menu = MenuInfo.GetMenuDataSet();
            string file = Path.Combine(m_Folder, "menu.xml");
            if (File.Exists(file))
                menu.ReadXml(file);
            return menu;
        }

        // ---- IUserServices ----

        string IUserServicesService.Ping(string pIn)
        {
            return Pinged("IUserServices", pIn);
        }

        public UserSessionClient CreateUserSession(UserSessionClient pSession)
        {
            // The sign-in is not rebuilt: an operator of the settings (<operator studio="..." username="..." password="..."/>)
            // is authenticated on its studio, anyone else is refused.
            Called("IUserServices.CreateUserSession");
            pSession.State = SessionState.Error;
            pSession.ErrCode = UserSessionClient.ErrorCode.NotUser;
            foreach (XmlElement user in m_Settings.SelectNodes("operator"))
            {
                if (string.Equals(user.GetAttribute("studio"), pSession.Studio.ID, StringComparison.OrdinalIgnoreCase)
                    && string.Equals(user.GetAttribute("username"), pSession.Operator.Username, StringComparison.OrdinalIgnoreCase))
                {
                    bool right = user.GetAttribute("password") == pSession.Operator.Password.Text;
                    pSession.State = right ? SessionState.Authenticated : SessionState.Error;
                    pSession.ErrCode = UserSessionClient.ErrorCode.WrongPassword;
                    pSession.Message = right ? "" : "Password errata";
                    return pSession;
                }
            }
            pSession.Message = "Operatore non trovato";
            return pSession;
        }

        // ---- services the client only pings ----

        string IStudioServicesService.Ping(string pIn)
        {
            return Pinged("IStudioServices", pIn);
        }

        string IWebServicesService.Ping(string pIn)
        {
            return Pinged("IWebServices", pIn);
        }

        string IPostgreSQLServicesService.Ping(string pIn)
        {
            return Pinged("IPostgreSQLServices", pIn);
        }

        // ---- IWKIStream1: files of the folder, in chunks ----

        string IWKIStreamDownload1Service.Ping(string pIn)
        {
            return Pinged("IWKIStream1", pIn);
        }

        public StreamResponse1 GetStream(StreamRequest1 StreamRequest)
        {
            Called("IWKIStream1.GetStream");
            // Options may follow the name after '|' (DELETEWHENDONE=TRUE...).
            string name = StreamRequest.Name.Split('|')[0];
            string file = Path.Combine(m_Folder, name.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar));
            StreamResponse1 response = new StreamResponse1();
            if (!File.Exists(file))
            {
                response.NameExists = false;
                return response;
            }
            response.ContentDate = File.GetLastWriteTime(file);
            response.Version = FileVersionInfo.GetVersionInfo(file).FileVersion;
            if (StreamRequest.CheckIfUpToDate && StreamRequest.ContentCurrentHash == Hash.MD5CalcFile(file))
            {
                response.UpToDate = true;
                return response;
            }
            string nextChunkId;
            bool isLast;
            response.Content = ReadChunk(file, 0, out nextChunkId, out isLast);
            response.IsLastChunk = isLast;
            response.NextChunkId = nextChunkId;
            return response;
        }

        public NextChunkResponse1 GetNextchunk(NextChunkRequest1 NextChunkRequest1)
        {
            Called("IWKIStream1.GetNextchunk");
            KeyValuePair<string, long> chunk;
            lock (m_Lock)
            {
                chunk = m_Chunks[NextChunkRequest1.ChunkId];
                m_Chunks.Remove(NextChunkRequest1.ChunkId);
            }
            NextChunkResponse1 response = new NextChunkResponse1();
            string nextChunkId;
            bool isLast;
            response.Content = ReadChunk(chunk.Key, chunk.Value, out nextChunkId, out isLast);
            response.IsLastChunk = isLast;
            response.NextChunkId = nextChunkId;
            return response;
        }

        private byte[] ReadChunk(string file, long offset, out string nextChunkId, out bool isLast)
        {
            int size = int.Parse(Setting("chunksize", "1048576"));
            using (FileStream stream = File.OpenRead(file))
            {
                stream.Position = offset;
                byte[] buffer = new byte[(int)Math.Min(size, stream.Length - offset)];
                int read = 0;
                while (read < buffer.Length)
                    read += stream.Read(buffer, read, buffer.Length - read);
                isLast = offset + buffer.Length >= stream.Length;
                nextChunkId = "";
                if (!isLast)
                {
                    nextChunkId = Guid.NewGuid().ToString("N");
                    lock (m_Lock)
                        m_Chunks[nextChunkId] = new KeyValuePair<string, long>(file, offset + buffer.Length);
                }
                return buffer;
            }
        }
    }
}
