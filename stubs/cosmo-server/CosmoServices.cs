// The operations of the stand-in Cosmo server (see Program.cs for its folder and settings): answers computed from
// its folder, its settings and the machine it runs on.
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Security;
using System.Text;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;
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

        public bool IsServerUpdating(out string sFileInUso)
        {
            // The server is being updated while updating.lck stands in its folder.
            Called("ISystemServices.IsServerUpdating");
            sFileInUso = Path.Combine(m_Folder, "updating.lck");
            return File.Exists(sFileInUso);
        }

        public string GetManifestIntegrationName()
        {
            // The integration of the plugins the server distributes to its clients (forclients/manifest.xml).
            Called("IPluginManagement.GetManifestIntegrationName");
            string manifest = Path.Combine(Path.Combine(m_Folder, "forclients"), "manifest.xml");
            if (!File.Exists(manifest))
                return "";
            XmlDocument document = new XmlDocument();
            document.Load(manifest);
            return document.DocumentElement.GetAttribute("integrationname");
        }

        public void CancellaFile()
        {
            Called("IJaldarelIntegrationRelatedServices.CancellaFile");
        }

        public DownLoadToClientResponse2 DownloadDSComponentsToClient2(DownLoadRequest DownLoadRequest)
        {
            Called("IJaldarelIntegrationRelatedServices.DownloadDSComponentsToClient2");
            return DownloadImage("dssrvimage", DownLoadRequest);
        }

        public DownLoadToClientResponse2 DownloadJALDARELClientGraficoComponentsToClient2(DownLoadRequest DownLoadRequest)
        {
            Called("IJaldarelIntegrationRelatedServices.DownloadJALDARELClientGraficoComponentsToClient2");
            return DownloadImage("cobolsrvimage", DownLoadRequest);
        }

        /// <summary>
        /// The client components of a product are the tree of a folder (none: not applicable); its manifest lists
        /// each file with its size and time, and a client whose manifest is the same is up to date. The others get the
        /// tree zipped, with the manifest as manifest.xml.new, in chunks.
        /// </summary>
        private DownLoadToClientResponse2 DownloadImage(string image, DownLoadRequest request)
        {
            string folder = Path.Combine(m_Folder, image);
            if (!Directory.Exists(folder))
                return new DownLoadToClientResponse2(DownloadForClientOutome.NotAppicable);
            StringBuilder manifest = new StringBuilder("<manifest>");
            List<string> files = new List<string>(Directory.GetFiles(folder, "*", SearchOption.AllDirectories));
            files.Sort(StringComparer.Ordinal);
            foreach (string file in files)
                manifest.Append("<file name=\"" + SecurityElement.Escape(Relative(folder, file)) + "\" size=\"" + new FileInfo(file).Length +
                    "\" date=\"" + File.GetLastWriteTimeUtc(file).Ticks + "\"/>");
            string manifestContent = manifest.Append("</manifest>").ToString();
            if (request.CurrentClientManifestContent == manifestContent)
                return new DownLoadToClientResponse2(DownloadForClientOutome.UpToDate) { ServerManifestContent = manifestContent };
            DownLoadToClientResponse2 response = new DownLoadToClientResponse2(DownloadForClientOutome.Required) { ServerManifestContent = manifestContent };
            if (request.CheckOnlyDownloadForClientOutomeDoNotDownloadNewComponents)
                return response;
            // made again at each request, beside the folder
            string zip = folder + ".zip";
            Zip(folder, files, zip, manifestContent);
            response.Content = ReadChunk(zip, 0, out response.NextChunkId, out response.IsLastChunk);
            return response;
        }

        public NextChunkResponse GetNextChunk(NextChunkRequest NextChunkRequest)
        {
            Called("IJaldarelIntegrationRelatedServices.GetNextChunk");
            NextChunkResponse response = new NextChunkResponse();
            response.Content = NextChunk(NextChunkRequest.ChunkId, out response.NextChunkId, out response.IsLastChunk);
            return response;
        }

        private static string Relative(string folder, string file)
        {
            return file.Substring(folder.Length + 1).Replace(Path.DirectorySeparatorChar, '/');
        }

        /// <summary>
        /// Zips the files of folder (names from it, times kept, so the same tree gives the same bytes), and the
        /// manifest as manifest.xml.new when one is given.
        /// </summary>
        private static void Zip(string folder, List<string> files, string zip, string manifest)
        {
            using (ZipOutputStream output = new ZipOutputStream(File.Create(zip)))
            {
                foreach (string file in files)
                {
                    output.PutNextEntry(new ZipEntry(Relative(folder, file)) { DateTime = File.GetLastWriteTime(file) });
                    using (FileStream input = File.OpenRead(file))
                        input.CopyTo(output);
                }
                if (manifest != null)
                {
                    output.PutNextEntry(new ZipEntry("manifest.xml.new") { DateTime = new DateTime(2000, 1, 1) });
                    byte[] bytes = Encoding.UTF8.GetBytes(manifest);
                    output.Write(bytes, 0, bytes.Length);
                }
            }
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

        public void ReadKeyParameter(ref LicenseAccount pLicenseAccount, ref string pKeyValue, ref string pKeyData)
        {
            Called("ILicenseServices.ReadKeyParameter");
            pKeyValue = Refuse(pLicenseAccount);
            pKeyData = "";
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
            string[] options = StreamRequest.Name.Split('|');
            string name = options[0];
            string file = Path.Combine(m_Folder, name.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar));
            StreamResponse1 response = new StreamResponse1();
            if (name == "#forclients#")
                file = ZipForClients(options);
            if (file == null || !File.Exists(file))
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
            response.Content = ReadChunk(file, 0, out response.NextChunkId, out response.IsLastChunk);
            return response;
        }

        /// <summary>
        /// #forclients#: the plugins the server distributes to its clients (the folder forclients), zipped, without the
        /// subfolders that EXCLUDESUBDIRS=a,b names; null when there are none.
        /// </summary>
        private string ZipForClients(string[] options)
        {
            string folder = Path.Combine(m_Folder, "forclients");
            if (!Directory.Exists(folder))
                return null;
            List<string> excluded = new List<string>();
            foreach (string option in options)
            {
                if (option.StartsWith("EXCLUDESUBDIRS=", StringComparison.OrdinalIgnoreCase))
                    excluded.AddRange(option.Substring("EXCLUDESUBDIRS=".Length).ToLowerInvariant().Split(','));
            }
            List<string> files = new List<string>();
            foreach (string file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
            {
                string relative = Relative(folder, file);
                if (relative.IndexOf('/') < 0 || !excluded.Contains(relative.Substring(0, relative.IndexOf('/')).ToLowerInvariant()))
                    files.Add(file);
            }
            files.Sort(StringComparer.Ordinal);
            // made again at each request, beside the folder
            string zip = Path.Combine(m_Folder, "forclients.zip");
            Zip(folder, files, zip, null);
            return zip;
        }

        public NextChunkResponse1 GetNextchunk(NextChunkRequest1 NextChunkRequest1)
        {
            Called("IWKIStream1.GetNextchunk");
            NextChunkResponse1 response = new NextChunkResponse1();
            response.Content = NextChunk(NextChunkRequest1.ChunkId, out response.NextChunkId, out response.IsLastChunk);
            return response;
        }

        private byte[] NextChunk(string chunkId, out string nextChunkId, out bool isLast)
        {
            KeyValuePair<string, long> chunk;
            lock (m_Lock)
            {
                chunk = m_Chunks[chunkId];
                m_Chunks.Remove(chunkId);
            }
            return ReadChunk(chunk.Key, chunk.Value, out nextChunkId, out isLast);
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
