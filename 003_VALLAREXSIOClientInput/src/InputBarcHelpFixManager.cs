/*
 * Builds the Ok/Cancel command buttons and the six image navigation buttons for a help list
 * derived from InputBarcHelpManager, and leaves column-header clicks without handling. Both
 * builders pass one tab index by ref through every button's Init, so each button sees the value
 * left by the one before and the caller gets the final value back. The two command buttons share
 * CommandButtonClick, and the six navigation buttons share NavigateButtonClick. The Cancel caption
 * depends on the current culture.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using VALLAREX.Windows.Common;
using VALLAREX.Windows.Forms;
using VALLAREX.SIO.Client.Layout;

namespace VALLAREX.SIO.Client.Input
{
    public class InputBarcHelpFixManager : InputBarcHelpManager
    {
        public InputBarcHelpFixManager()
        { }

        /// <summary>
        /// _panCommand is not created here, so it must already exist when this runs, or the
        /// Controls.Add calls throw a NullReferenceException.
        /// </summary>
        protected override void PanCommandCreate(ref int pTabIndex)
        {
            _btnOk = new OverButton();
            _btnOk.Init("Ok",
               _buttonForeColor,
               _buttonBackColor,
               _controlButtonSize,
               ref pTabIndex);
			 // FlatStyle.System hands the button's drawing to the operating system.
			 _btnOk.FlatStyle = FlatStyle.System;
            _btnCancel = new OverButton();
            // CultureInfo.Equals matches only the exact it-IT culture, so it-CH or the neutral
            // "it" culture take the else branch and get the literal "Cancel".
            if (System.Globalization.CultureInfo.CurrentCulture.Equals(new System.Globalization.CultureInfo("it-IT")))
            {
                _btnCancel.Init(BUTTON_CANCEL_DESCR,
                  _buttonForeColor,
                  _buttonBackColor,
                  _controlButtonSize,
                  ref pTabIndex);
              
            }
            else
            {
                    _btnCancel.Init("Cancel",
                    _buttonForeColor,
                    _buttonBackColor,
                    _controlButtonSize,
                    ref pTabIndex);
            }
            _btnCancel.FlatStyle = FlatStyle.System;
            // One handler serves both buttons, so it must tell Ok from Cancel through the sender
            // argument.
            _btnOk.Click += new EventHandler(CommandButtonClick);
            _btnCancel.Click += new EventHandler(CommandButtonClick);
            _panCommand.Controls.Add(_btnOk);
            _panCommand.Controls.Add(_btnCancel);

        }

        /// <summary>
        /// Unlike the command panel, the navigation panel is created here, and any panel already
        /// held in _panNavigate is replaced.
        /// </summary>
        protected override void PanNavigateCreate(ref int pTabIndex)
        {
            _panNavigate = new Panel();
            // Prefix for embedded resource names; each bitmap is found by this prefix followed by
            // its file name, for example "VALLAREX.SIO.Client.Input.Images.BtnFirst.bmp".
            string path = "VALLAREX.SIO.Client.Input.Images.";
            _btnFirst = new OverButton();
            // Navigation buttons get empty text and show only their image; the Init calls run
            // First, PgUp, Up, Down, PgDown, Last, and that is the order in which they receive the
            // shared tab index.
            _btnFirst.Init("", _buttonForeColor, _buttonBackColor, _navigateButtonSize, ref pTabIndex);
            _btnFirst.Image = ResourceManager.LoadBitmap(this.GetType(), path + "BtnFirst.bmp", new Point(0, 0));
            _btnPgUp = new OverButton();
            _btnPgUp.Init("", _buttonForeColor, _buttonBackColor, _navigateButtonSize, ref pTabIndex);
            _btnPgUp.Image = ResourceManager.LoadBitmap(this.GetType(), path + "BtnPgUp.bmp", new Point(0, 0));
            _btnUp = new OverButton();
            _btnUp.Init("", _buttonForeColor, _buttonBackColor, _navigateButtonSize, ref pTabIndex);
            _btnUp.Image = ResourceManager.LoadBitmap(this.GetType(), path + "BtnUp.bmp", new Point(0, 0));
            _btnDown = new OverButton();
            _btnDown.Init("", _buttonForeColor, _buttonBackColor, _navigateButtonSize, ref pTabIndex);
            _btnDown.Image = ResourceManager.LoadBitmap(this.GetType(), path + "BtnDown.bmp", new Point(0, 0));
            _btnPgDown = new OverButton();
            _btnPgDown.Init("", _buttonForeColor, _buttonBackColor, _navigateButtonSize, ref pTabIndex);
            _btnPgDown.Image = ResourceManager.LoadBitmap(this.GetType(), path + "BtnPgDown.bmp", new Point(0, 0));
            _btnLast = new OverButton();
            _btnLast.Init("", _buttonForeColor, _buttonBackColor, _navigateButtonSize, ref pTabIndex);
            _btnLast.Image = ResourceManager.LoadBitmap(this.GetType(), path + "BtnLast.bmp", new Point(0, 0));
            _btnUp.Click += new EventHandler(NavigateButtonClick);
            _btnPgUp.Click += new EventHandler(NavigateButtonClick);
            _btnFirst.Click += new EventHandler(NavigateButtonClick);
            _btnDown.Click += new EventHandler(NavigateButtonClick);
            _btnPgDown.Click += new EventHandler(NavigateButtonClick);
            _btnLast.Click += new EventHandler(NavigateButtonClick);
            // Controls are added in a different order from the Init calls, which sets the panel's
            // child collection and z-order without touching the tab indices already handed out.
            _panNavigate.Controls.Add(_btnFirst);
            _panNavigate.Controls.Add(_btnUp);
            _panNavigate.Controls.Add(_btnPgUp);
            _panNavigate.Controls.Add(_btnLast);
            _panNavigate.Controls.Add(_btnDown);
            _panNavigate.Controls.Add(_btnPgDown);
            _panNavigate.BorderStyle = BorderStyle.None;
        }

        /// <summary>
        /// An empty override, so clicking a column header in this list has no effect.
        /// </summary>
        public override void ListColumnClick(object sender, ColumnClickEventArgs e)
        { }
    }
}
