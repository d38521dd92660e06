using System;
using System.IO;
using System.Text;

namespace VALLAREX.StartDSNet
{
    /// <summary>
    /// A shell link (.lnk) to a program: Save writes it in the Shell Link Binary File Format, with the target as a
    /// local path (LinkInfo) and the working folder, arguments and icon as strings.
    /// </summary>
    internal class ShellShortcut
    {
        private static readonly Guid ShellLinkClsid = new Guid("00021401-0000-0000-C000-000000000046");
        private const int HasLinkInfo = 0x2, HasWorkingDir = 0x10, HasArguments = 0x20, HasIconLocation = 0x40, IsUnicode = 0x80;
        private const int FILE_ATTRIBUTE_NORMAL = 0x80, SW_SHOWNORMAL = 1, DRIVE_FIXED = 3;

        private readonly string m_LinkPath;

        public string Path = "";
        public string Arguments = "";
        public string WorkingDirectory = "";
        public int IconIndex;

        internal ShellShortcut(string pLinkPath)
        {
            m_LinkPath = pLinkPath;
        }

        internal void Save()
        {
            int lFlags = HasLinkInfo | HasWorkingDir | HasIconLocation | IsUnicode | (Arguments.Length > 0 ? HasArguments : 0);
            using (BinaryWriter lWriter = new BinaryWriter(File.Create(m_LinkPath), Encoding.Unicode))
            {
                // ShellLinkHeader
                lWriter.Write(0x4C);
                lWriter.Write(ShellLinkClsid.ToByteArray());
                lWriter.Write(lFlags);
                lWriter.Write(FILE_ATTRIBUTE_NORMAL);
                lWriter.Write(new byte[24]);    // creation, access and write times
                lWriter.Write(0);               // file size
                lWriter.Write(IconIndex);
                lWriter.Write(SW_SHOWNORMAL);
                lWriter.Write(new byte[12]);    // hot key, reserved

                // LinkInfo: a VolumeID without label, then the local base path and an empty common path suffix
                byte[] lBasePath = Encoding.Default.GetBytes(Path + "\0");
                const int lHeaderSize = 0x1C, lVolumeIdSize = 0x11;
                lWriter.Write(lHeaderSize + lVolumeIdSize + lBasePath.Length + 1);
                lWriter.Write(lHeaderSize);
                lWriter.Write(1);               // VolumeIDAndLocalBasePath
                lWriter.Write(lHeaderSize);
                lWriter.Write(lHeaderSize + lVolumeIdSize);
                lWriter.Write(0);               // no network link
                lWriter.Write(lHeaderSize + lVolumeIdSize + lBasePath.Length);
                lWriter.Write(lVolumeIdSize);
                lWriter.Write(DRIVE_FIXED);
                lWriter.Write(0);               // serial number
                lWriter.Write(0x10);            // volume label offset
                lWriter.Write((byte)0);
                lWriter.Write(lBasePath);
                lWriter.Write((byte)0);

                // StringData, in the order of the format
                pfWriteString(lWriter, WorkingDirectory);
                if (Arguments.Length > 0)
                    pfWriteString(lWriter, Arguments);
                pfWriteString(lWriter, Path);
                lWriter.Write(0);               // terminal block
            }
        }

        private static void pfWriteString(BinaryWriter pWriter, string pValue)
        {
            pWriter.Write((ushort)pValue.Length);
            pWriter.Write(Encoding.Unicode.GetBytes(pValue));
        }
    }
}
