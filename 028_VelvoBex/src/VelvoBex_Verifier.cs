using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Security.Cryptography.X509Certificates;
using Ionic.Zip;
using System.Security.Cryptography.Pkcs;
using System.Windows.Forms;
using VelvoBex.Properties;
using Microsoft.CSharp;
using System.CodeDom.Compiler;
using DSSWrap;
using System.Reflection.Emit;
using PdfSigner;

namespace VelvoBex
{
}
