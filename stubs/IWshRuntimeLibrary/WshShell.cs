// Stand-in for the interop assembly of the Windows Script Host object model (IWshRuntimeLibrary, wshom.ocx),
// which is COM and not served: only what Start (027) calls. WshShellClass.CreateShortcut opens a shortcut
// (.lnk, Shell Link binary format): an existing file is read, a missing one starts empty; Save writes it back.
// The target is kept in the link information as a local base path; name, relative path, working folder,
// arguments and icon location of a file that is read are written back as they were.
using System;
using System.IO;
using System.Text;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string TargetPath { get; set; }
        string Description { get; set; }
        void Save();
    }

    public class WshShellClass
    {
        public object CreateShortcut(string PathLink)
        {
            return new WshShortcut(PathLink);
        }
    }

    class WshShortcut : IWshShortcut
    {
        const int HasLinkTargetIDList = 0x1, HasLinkInfo = 0x2, HasName = 0x4, IsUnicode = 0x80;
        static readonly Guid LinkClsid = new Guid("00021401-0000-0000-C000-000000000046");
        static readonly Encoding Ansi = Encoding.GetEncoding(1252);

        readonly string _path;
        // name (description), relative path, working folder, arguments, icon location, in the file's order
        readonly string[] _strings = new string[5];
        int _iconIndex;
        int _showCommand = 1;

        public string TargetPath { get; set; }
        public string Description { get { return _strings[0] ?? ""; } set { _strings[0] = value; } }

        public WshShortcut(string path)
        {
            _path = path;
            TargetPath = "";
            if (File.Exists(path))
                Read(File.ReadAllBytes(path));
        }

        void Read(byte[] b)
        {
            if (BitConverter.ToInt32(b, 0) != 0x4C || new Guid(Sub(b, 4, 16)) != LinkClsid)
                throw new InvalidDataException(_path + " is not a shortcut");
            int flags = BitConverter.ToInt32(b, 20);
            _iconIndex = BitConverter.ToInt32(b, 56);
            _showCommand = BitConverter.ToInt32(b, 60);
            int pos = 76;
            if ((flags & HasLinkTargetIDList) != 0)
                pos += 2 + BitConverter.ToUInt16(b, pos);
            if ((flags & HasLinkInfo) != 0)
            {
                int infoFlags = BitConverter.ToInt32(b, pos + 8);
                if ((infoFlags & 1) != 0)
                    TargetPath = AnsiZ(b, pos + BitConverter.ToInt32(b, pos + 16)) + AnsiZ(b, pos + BitConverter.ToInt32(b, pos + 24));
                pos += BitConverter.ToInt32(b, pos);
            }
            for (int i = 0; i < _strings.Length; i++)
            {
                if ((flags & (HasName << i)) == 0)
                    continue;
                int count = BitConverter.ToUInt16(b, pos);
                int bytes = (flags & IsUnicode) != 0 ? count * 2 : count;
                _strings[i] = ((flags & IsUnicode) != 0 ? Encoding.Unicode : Ansi).GetString(b, pos + 2, bytes);
                pos += 2 + bytes;
            }
        }

        public void Save()
        {
            MemoryStream m = new MemoryStream();
            BinaryWriter w = new BinaryWriter(m);
            int flags = HasLinkInfo | IsUnicode;
            for (int i = 0; i < _strings.Length; i++)
                if (!string.IsNullOrEmpty(_strings[i]))
                    flags |= HasName << i;
            long now = DateTime.Now.ToFileTime();
            w.Write(0x4C); w.Write(LinkClsid.ToByteArray()); w.Write(flags); w.Write(0x20);
            w.Write(now); w.Write(now); w.Write(now); w.Write(0); w.Write(_iconIndex); w.Write(_showCommand);
            w.Write((short)0); w.Write((short)0); w.Write(0); w.Write(0);

            // link information: header, volume id (fixed drive, no label), local base path, empty common path suffix
            byte[] basePath = Ansi.GetBytes(TargetPath + "\0");
            int volumeSize = 17;
            w.Write(28 + volumeSize + basePath.Length + 1); w.Write(28); w.Write(1);
            w.Write(28); w.Write(28 + volumeSize); w.Write(0); w.Write(28 + volumeSize + basePath.Length);
            w.Write(volumeSize); w.Write(3); w.Write(0); w.Write(16); w.Write((byte)0);
            w.Write(basePath); w.Write((byte)0);

            foreach (string s in _strings)
                if (!string.IsNullOrEmpty(s))
                {
                    w.Write((ushort)s.Length);
                    w.Write(Encoding.Unicode.GetBytes(s));
                }
            w.Write(0);
            File.WriteAllBytes(_path, m.ToArray());
        }

        static byte[] Sub(byte[] b, int start, int length)
        {
            byte[] r = new byte[length];
            Array.Copy(b, start, r, 0, length);
            return r;
        }

        static string AnsiZ(byte[] b, int start)
        {
            int end = Array.IndexOf(b, (byte)0, start);
            return Ansi.GetString(b, start, end - start);
        }
    }
}
