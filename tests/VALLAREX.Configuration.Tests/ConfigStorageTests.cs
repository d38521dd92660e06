using System;
using System.IO;
using System.Xml;
using Microsoft.Win32;
using VALLAREX.Configuration;
using Xunit;

namespace VALLAREX.Configuration.Tests
{
    // The store reads HKLM\Software\Solritia Dalnovik Italia\SuiteJaldarel once, in its static constructor:
    // the registry (Mono's, in a folder of this test) and the system file are made before the first call.
    public class ConfigStorageTests
    {
        static readonly string Dir = Path.Combine(Path.GetTempPath(), "cfg007-" + Guid.NewGuid().ToString("N"));
        static readonly string SystemFile = Path.Combine(Dir, "wkiconfig.xml");

        static ConfigStorageTests()
        {
            Directory.CreateDirectory(Dir);
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Dir, "registry"));
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\Solritia Dalnovik Italia\SuiteJaldarel"))
            {
                key.SetValue("WKICONFIG", SystemFile);
                key.SetValue("WKISCHEMA", Path.Combine(Dir, "wkiconfig.xsd"));
            }
            File.WriteAllText(SystemFile, "<VallarexConfig><Product name=\"sti\"><Section name=\"Server\"><Key name=\"Name\">" +
                "<Attribute name=\"default\" value=\"studisrv\"/></Key></Section></Product></VallarexConfig>");
        }

        static string Get(string product, string section, string key, VALLAREXConfigStorage.PARAMETER_TYPE type)
        {
            string value = "";
            VALLAREXConfigStorage.GetParameter(product, section, key, "default", VALLAREXConfigStorage.DEFAULT_VALUE, type, ref value);
            return value;
        }

        [Fact]
        public void SystemFileIsReadWrittenAndDeleted()
        {
            Assert.Equal("studisrv", Get("sti", "Server", "Name", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM));
            Assert.Equal(VALLAREXConfigStorage.DEFAULT_VALUE, Get("sti", "Server", "Port", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM));

            string v = "2000";
            VALLAREXConfigStorage.SetParameter("sti", "Server", "Port", "default", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, v);
            Assert.Equal("2000", Get("sti", "Server", "Port", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM));
            XmlDocument doc = new XmlDocument();
            doc.Load(SystemFile);
            Assert.NotNull(doc.SelectSingleNode("//Product[@name='sti']/Section[@name='Server']/Key[@name='Port']/Attribute[@name='default'][@value='2000']"));

            VALLAREXConfigStorage.DelParameter("sti", "Server", "Port", "default", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM);
            Assert.Equal(VALLAREXConfigStorage.DEFAULT_VALUE, Get("sti", "Server", "Port", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM));
        }

        [Fact]
        public void ClientCopyLivesInTheUserTempFolderApartFromTheSystemFile()
        {
            string v = "blu";
            VALLAREXConfigStorage.SetParameter("sio", "Colori", "Sfondo", "default", VALLAREXConfigStorage.PARAMETER_TYPE.CLIENT, v);
            Assert.Equal("blu", Get("sio", "Colori", "Sfondo", VALLAREXConfigStorage.PARAMETER_TYPE.CLIENT));
            Assert.Equal(VALLAREXConfigStorage.DEFAULT_VALUE, Get("sio", "Colori", "Sfondo", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM));
            Assert.True(Directory.Exists(VALLAREXConfigStorage.GetTempPath()));
        }
    }
}
