using System;
using System.Windows.Forms;
using VALLAREX.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VALLAREX.Windows.Forms.Tests
{
    // A field of the SIO client, set up in the order and with the names its input managers use
    // (InputMainManager for character layouts, InputXmlManager for XML layouts), then given the
    // value the COBOL program sends.
    public class TextBoxTests
    {
        static VALLAREXTextBox Field()
        {
            Form form = new Form();
            VALLAREXTextBox box = new VALLAREXTextBox();
            form.Controls.Add(box);
            return box;
        }

        static VALLAREXTextBox NumberField(VALLAREXTextBox.Format format, int len, int decimals, VALLAREXTextBox.SignType sign, bool points)
        {
            VALLAREXTextBox box = Field();
            box.ObjFormat = format;
            box.IntegerDigit = len - decimals;
            box.DecimalDigit = decimals;
            box.SuppressLeadingZero = true;
            box.SuppressTrailingZero = false;
            box.Sign = sign;
            box.ThousandSeparator = points;
            return box;
        }

        [Fact]
        public void NumberFieldShowsSignPointsAndDecimals()
        {
            VALLAREXTextBox[] signed = {
                NumberField(VALLAREXTextBox.Format.FormatNumber, 7, 2, VALLAREXTextBox.SignType.VisibleSign, true),
                NumberField(VALLAREXTextBox.Format.Numeric, 7, 2, VALLAREXTextBox.SignType.Minus, true) };
            foreach (VALLAREXTextBox box in signed)
            {
                box.Text = "0001234,5";
                Assert.Equal("+1.234,50", box.Text);
                box.Text = "-12";
                Assert.Equal("-12,00", box.Text);
                // Integer digits beyond the field's length run into the decimals.
                box.Text = "1234567";
                Assert.Equal("+12.345,67", box.Text);
            }

            VALLAREXTextBox unsigned = NumberField(VALLAREXTextBox.Format.FormatNumber, 5, 0, VALLAREXTextBox.SignType.InVisibleSign, false);
            unsigned.Text = "-0042";
            Assert.Equal("42", unsigned.Text);
            Exception e = Assert.Throws<Exception>(() => unsigned.Text = "12a");
            Assert.StartsWith("Numero non valido", e.Message);
        }

        [Fact]
        public void DateFieldFollowsTheMaskOfItsKind()
        {
            VALLAREXTextBox full = Field();
            full.ObjFormat = VALLAREXTextBox.Format.FormatNumData;
            full.ObjDateFormat = VALLAREXTextBox.DateFormat.FormatDateFull;
            Assert.Equal(10, full.MaxLength);
            full.Text = "31122024";
            Assert.Equal("31/12/2024", full.Text);
            full.Text = "3112202499";
            Assert.Equal("31/12/2024", full.Text);
            Assert.Throws<Exception>(() => full.Text = "31-12-2024");

            VALLAREXTextBox monthYear = Field();
            monthYear.ObjFormat = VALLAREXTextBox.Format.FormatNumData;
            monthYear.ObjDateFormat = VALLAREXTextBox.DateFormat.FormatDateMonthYear;
            monthYear.Text = "1224";
            Assert.Equal("12/24", monthYear.Text);

            VALLAREXTextBox dayMonthYear = Field();
            dayMonthYear.ObjFormat = VALLAREXTextBox.Format.Date;
            dayMonthYear.ObjDateFormat = VALLAREXTextBox.DateFormat.DayMonthYear;
            dayMonthYear.Text = "010224";
            Assert.Equal("01/02/24", dayMonthYear.Text);

            // The date kind only holds once the field is a date: given before, it is dropped.
            VALLAREXTextBox early = Field();
            early.ObjDateFormat = VALLAREXTextBox.DateFormat.FormatDateFull;
            early.ObjFormat = VALLAREXTextBox.Format.FormatNumData;
            Assert.Equal(VALLAREXTextBox.DateFormat.None, early.ObjDateFormat);
            early.Text = "31122024";
            Assert.Equal("", early.Text);
        }

        [Fact]
        public void PasswordFieldShowsAsterisksAndKeepsTheValue()
        {
            VALLAREXTextBox box = Field();
            box.FindForm().Show();
            box.ObjFormat = VALLAREXTextBox.Format.FormatTextBox;
            box.ObjTextFormat = VALLAREXTextBox.TextFormat.FormatTextPassword;
            box.Text = "segreto";
            Assert.Equal("segreto", box.Text);
            box.SelectAll();
            Assert.Equal("*******", box.SelectedText);

            // A new text kind starts the field empty.
            box.ObjTextFormat = VALLAREXTextBox.TextFormat.FormatTextUpper;
            Assert.Equal("", box.Text);
            box.FindForm().Close();
        }

        [Fact]
        public void PasswordFieldBackspaceInsideTheValueTakesOutOneCharacter()
        {
            // The user puts the caret after "seg" and presses Backspace.
            VALLAREXTextBox box = Field();
            box.FindForm().Text = "Password005";
            box.FindForm().Show();
            box.ObjFormat = VALLAREXTextBox.Format.FormatTextBox;
            box.ObjTextFormat = VALLAREXTextBox.TextFormat.FormatTextPassword;
            box.Text = "segreto";
            box.Focus();
            box.Select(3, 0);
            Application.DoEvents();
            System.Diagnostics.Process.Start("xdotool", "search --name ^Password005$ windowfocus --sync").WaitForExit(30000);
            System.Diagnostics.Process.Start("xdotool", "key BackSpace").WaitForExit(30000);
            for (int i = 0; i < 40 && box.TextLength == 7; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
            Assert.Equal("sereto", box.Text);
            box.FindForm().Close();
        }
    }
}
