using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using iTextSharp.text.pdf;
using Xunit;

namespace Generapdf.Tests
{
    // Runs the built Generapdf.exe under Mono (the test command runs under Xvfb) on a job file the test writes.
    public class GeneraPdfTests
    {
        static string OutDir()
        {
            DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(d.FullName, "out", "Generapdf.exe"))) d = d.Parent;
            return Path.Combine(d.FullName, "out");
        }

        static int Run(params string[] args)
        {
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(OutDir(), "Generapdf.exe") + "\" \"" + string.Join("\" \"", args) + "\"");
            psi.UseShellExecute = false;
            using (Process p = Process.Start(psi))
            {
                if (!p.WaitForExit(120000)) { p.Kill(); throw new TimeoutException("Generapdf did not end (a message box?)"); }
                return p.ExitCode;
            }
        }

        [Fact]
        public void JobWithTwoPagesAndAnImageBecomesAPdf()
        {
            string dir = Path.Combine(Path.GetTempPath(), "genpdf-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string modello = Path.Combine(dir, "modello");

            // template: a one-page PDF; layout: code x y fontcode (tenths of a point); an image for 9910
            iTextSharp.text.Document doc = new iTextSharp.text.Document(iTextSharp.text.PageSize.A4);
            PdfWriter.GetInstance(doc, new FileStream(modello + ".pdf", FileMode.Create));
            doc.Open();
            doc.Add(new iTextSharp.text.Paragraph("MODELLO"));
            doc.Close();
            File.WriteAllText(modello + ".tab", "100 500 1000 10\n9001 600 700 0\n9910 0 0 0\n9912 0 0 0\n9913 0 0 0\n200 500 2000 0\n201 1500 3000 0\n");
            string image = Path.Combine(dir, "logo.png");
            using (Bitmap bmp = new Bitmap(20, 10)) { bmp.SetPixel(1, 1, Color.Red); bmp.Save(image, ImageFormat.Png); }

            StringBuilder job = new StringBuilder();
            job.Append(new string(' ', 60)).Append("V\n").Append("0000\tEC\n5\t0\n0\t00\n");
            job.Append("-\n");
            job.Append("1\t" + modello + "\n0\t00\n100\tPrima pagina\n9001\tVerticale\n9910\t" + image + "\n9912\t200\n9913\t201\n0\t01\n-\n-\n");
            job.Append("1\t" + modello + "\n0\t00\n100\tSeconda pagina\n0\t01\n-\n");
            string jobFile = Path.Combine(dir, "job.txt");
            File.WriteAllText(jobFile, job.ToString(), Encoding.GetEncoding(1252));
            string pdf = Path.Combine(dir, "out.pdf");

            Assert.Equal(0, Run(jobFile, pdf, "C", "S", "N"));

            PdfReader reader = new PdfReader(pdf);
            Assert.Equal(2, reader.NumberOfPages);
            string page1 = Encoding.GetEncoding(1252).GetString(reader.GetPageContent(1));
            string page2 = Encoding.GetEncoding(1252).GetString(reader.GetPageContent(2));
            Assert.Contains("(Prima pagina)", page1);
            Assert.Contains("(Verticale)", page1);
            Assert.Contains("(DEMO   DEMO)", page1);
            Assert.Contains(" Do", page1); // the template and the image are drawn as XObjects
            bool inText = false;
            foreach (string op in page1.Split(new[] { ' ', '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (op == "BT" || op == "ET") inText = op == "BT";
                Assert.False(inText && op == "Do", "an XObject drawn inside a text object"); // invalid page content
            }
            Assert.Contains("(Seconda pagina)", page2);
            Assert.DoesNotContain("Prima", page2);
            PdfDictionary xobjects = reader.GetPageN(1).GetAsDict(PdfName.Resources).GetAsDict(PdfName.Xobject);
            bool hasImage = false;
            foreach (PdfName key in xobjects.Keys)
                if (PdfName.Image.Equals(((PdfDictionary)PdfReader.GetPdfObject(xobjects.Get(key))).Get(PdfName.Subtype))) hasImage = true;
            Assert.True(hasImage);
            reader.Close();
            Assert.Contains("Terminata compilazione", File.ReadAllText(Path.Combine(dir, "out.log")));
        }
    }
}
