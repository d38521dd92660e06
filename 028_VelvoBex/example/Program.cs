// Example caller of VelvoBex: each command runs one job of the library on files, as a signing program would.
using System;
using System.IO;
using VelvoBex;

namespace VelvoBexExample
{
    internal static class Program
    {
        private const string Usage =
            "VelvoBexExample sign <file> <p7m out> [thumbprint]\n" +
            "                verify <p7m> <CNIPA list> [yyyy-MM-dd]\n" +
            "                info <p7m|tsd>\n" +
            "                extract <p7m|tsd> <content out> [certificate out]\n" +
            "                stamp <file> <tsd out> <TSA url> <user> <password>\n" +
            "                sigstamp <p7m> <p7m out> <TSA url> <user> <password>\n" +
            "                sigtoken <p7m> <token out>\n" +
            "                trustlist <CNIPA list>";

        private static int Main(string[] args)
        {
            try
            {
                switch (args.Length > 0 ? args[0] : "")
                {
                    case "sign":
                        // Without a thumbprint the user picks the certificate.
                        string thumbprint = args.Length > 3 ? args[3] : CadesSigner.ChooseCertificate();
                        byte[] p7m = CadesSigner.Sign(args[1], thumbprint);
                        if (p7m == null)
                        {
                            Console.WriteLine("Firma non eseguita.");
                            return 1;
                        }
                        File.WriteAllBytes(args[2], p7m);
                        break;
                    case "verify":
                        DateTime time = args.Length > 3 ? DateTime.Parse(args[3]) : DateTime.Now;
                        CadesSigner.Verify(args[1], CertHelper.CLRVerification.OffLine, time, args[2]);
                        Console.WriteLine("Firma valida.");
                        break;
                    case "info":
                        Info(SignedFileInfo.Load(args[1]));
                        break;
                    case "extract":
                        if (SignedFileInfo.Load(args[1]).ContentType == SignedFileInfo.ContentTypes.TimestampedData)
                        {
                            File.WriteAllBytes(args[2], TimeStamper.ExtractContent(args[1]));
                            break;
                        }
                        File.WriteAllBytes(args[2], CadesSigner.ExtractContent(args[1]));
                        if (args.Length > 3)
                        {
                            File.WriteAllBytes(args[3], CadesSigner.ExtractCertificate(args[1]));
                        }
                        break;
                    case "stamp":
                        File.WriteAllBytes(args[2], TimeStamper.StampData(args[1], args[3], args[4], args[5]));
                        break;
                    case "sigstamp":
                        File.WriteAllBytes(args[2], CadesSigner.SignerTimeStamp(args[1], 1, args[3], args[4], args[5]));
                        break;
                    case "sigtoken":
                        File.WriteAllBytes(args[2], CadesSigner.ExtractSignerTimeStamp(args[1]));
                        break;
                    case "trustlist":
                        CertHelper.UpdateCNIPACertificates(args[1]);
                        Console.WriteLine("Lista dei certificati aggiornata.");
                        break;
                    default:
                        Console.WriteLine(Usage);
                        return 2;
                }
                return 0;
            }
            catch (Exception e)
            {
                for (; e != null; e = e.InnerException)
                {
                    Console.WriteLine(e.GetType().Name + ": " + e.Message);
                }
                return 1;
            }
        }

        private static void Info(SignedFileInfo info)
        {
            Console.WriteLine("Tipo: " + info.ContentType);
            int n = 0;
            foreach (SignatureInfo s in info.Signatures)
            {
                Console.WriteLine("Firma " + ++n + ": " + s.SubjectName + " | emittente " + s.IssuerName + " | " + s.CertificateThumbprint +
                    " | " + s.DigestAlgorithm + " | firmata " + s.SigningTime.ToString("s") +
                    (s.TimeStamp != null ? " | marca " + s.TimeStamp.GeneralizedTime.ToString("s") + " " + s.TimeStamp.SubjectName : ""));
            }
            n = 0;
            foreach (TimestampInfo t in info.Timestamps)
            {
                Console.WriteLine("Marca " + ++n + ": " + t.GeneralizedTime.ToString("s") + " | seriale " + t.SerialNumber + " | " + t.SubjectName);
            }
        }
    }
}
