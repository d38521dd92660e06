/*
 * Shows a borderless, topmost wait window on its own STA thread. The window holds a WebView2 page,
 * a static message with a bouncing bar, an "Apri" button that opens the URL externally, and a like
 * button. RunApp stores its arguments in static fields and starts the thread the first time. While
 * the thread exists, later calls wait up to three seconds for the form, push the current label
 * text onto _messages and show the new message. Load_Form places the form, loads the URL, starts
 * the bar and sets _formReady, which RunApp and Stop wait on before using _ThisForm. Stop disposes
 * the browser, ends the thread's message loop and clears the thread and form references, so the
 * next RunApp starts over. The button clicks set the static flags _bLike and _bApri for callers to
 * read.
 */
using System;
using System.Windows.Forms;
using Microsoft.Web.WebView2.WinForms;
using Microsoft.Web.WebView2.Core;
using Newtonsoft.Json.Linq;
using System.Diagnostics;
using System.Xml;
using System.Xml.Xsl;

namespace VALLAREX.Windows.Forms
{
    public class CWaitFormWithHookBisSafeForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// These statics are written by RunApp or SetOwner before the thread starts, and read by
        /// the constructor and Load_Form.
        /// </summary>
        private static System.Windows.Forms.Form _owner = null;
        private static string _message;
        private static string _url;
        private static System.Drawing.Color _backgroudColor;
        /// <summary>
        /// A value of "N", in any case, hides the like button. It must not be null, because the
        /// constructor calls ToUpper on it.
        /// </summary>
        private static string _mostraBottoneLike;

        public static void SetOwner(System.Windows.Forms.Form pFormOwner)
        {
            _owner = pFormOwner;
        }
        /// <summary>
        /// Although this is an instance method, it writes the shared static _url, which the "Apri"
        /// handler reads later. Building the Uri makes a malformed or null string throw here.
        /// </summary>
        public void SetURL(string psURL)
        {
            _url = psURL;
            Uri oURI = new Uri(_url);
        }

        /// <summary>
        /// Reset to false by each new form's constructor and set by the button handlers. They are
        /// public so that callers can poll them.
        /// </summary>
        public static bool _bLike = false;
        public static bool _bApri = false;
        #region Costruttore della form

        /// <summary>
        /// Inizializza una nuova istanza della classe <see cref="CWaitFormWithHookBisSafeForm"/>.
        /// </summary>
        private CWaitFormWithHookBisSafeForm(System.Drawing.Color pBackColor)
        {
            //// !!! _Forms_Shown Appare una sola volta, al primo caricamento della form.

            try
            {
                #region Componenti di interfaccia

                // The hourglass and like images are read from FWaitWithHookForm's resources, so
                // those resource names must exist there.
                System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Forms.FWaitWithHookForm));

                this.ShowInTaskbar = false;
                this.TopMost = true;
                // Manual start position, so that the DesktopLocation set in Load_Form is kept.
                this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
                this.Size = new System.Drawing.Size(732, 475);
                this.BackColor = pBackColor;
                this.Load += new EventHandler(Load_Form);
                this.Shown += new EventHandler(Shown_Form);

                _wbWebView2 = new VALLAREXWebBrowserWebview2(false, "")
                {
                    Location = new System.Drawing.Point(12, 10),
                    MinimumSize = new System.Drawing.Size(20, 20),
                    Name = "webBrowser",
                    Size = new System.Drawing.Size(712, 358)
                };

                System.Windows.Forms.Button btnApri = new System.Windows.Forms.Button()
                {
                    Location = new System.Drawing.Point(630, 372),
                    Size = new System.Drawing.Size(90, 25),
                    Name = "btnApri",
                    Text = "Apri",
                    UseVisualStyleBackColor = true
                };

                btnApri.Click += new EventHandler(btnApri_Click);

                System.Windows.Forms.PictureBox pboxHourglass = new System.Windows.Forms.PictureBox()
                {
                    Image = resources.GetObject("pboxHourglass.Image") as System.Drawing.Image,
                    Location = new System.Drawing.Point(9, 406),
                    Size = new System.Drawing.Size(48, 48),
                    TabStop = false,
                    Name = "pboxHourglass"
                };

                _staticMessage = new System.Windows.Forms.Label()
                {
                    Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0))),
                    Location = new System.Drawing.Point(71, 400),
                    Size = new System.Drawing.Size(650, 16),
                    Text = "..Testo Statico...",
                    TextAlign = System.Drawing.ContentAlignment.TopCenter,
                    Name = "staticMessage"
                };

                _boucingProgressBar = new BouncingProgressBar()
                {
                    BackColor = System.Drawing.SystemColors.ControlLightLight,
                    Location = new System.Drawing.Point(74, 424),
                    ProgressBarColor = System.Drawing.Color.LimeGreen,
                    Size = new System.Drawing.Size(650, 12),
                    Visible = false,
                    Name = "BouncingProgressBar"
                };

                System.Windows.Forms.Button btnLike = new System.Windows.Forms.Button()
                {
                    Image = resources.GetObject("btnLike.Image") as System.Drawing.Image,
                    Location = new System.Drawing.Point(535, 372),
                    // !!!!!!!!!!!! Il problema è nel sizing differente fra immagine (48x32) e button
                    Size = new System.Drawing.Size(90, 25),
                    UseVisualStyleBackColor = true,
                    Name = "btnLike"
                };

                btnLike.Click += new EventHandler(btnLike_Click);

                // Must run before the controls are added. A null _mostraBottoneLike throws here,
                // and only ThreadAbortException is caught below.
                if (_mostraBottoneLike.ToUpper().Equals("N")) btnLike.Visible = false;
                this.Controls.Add(_wbWebView2);
                this.Controls.Add(btnApri);
                this.Controls.Add(btnLike);
                this.Controls.Add(pboxHourglass);
                this.Controls.Add(_staticMessage);
                this.Controls.Add(_boucingProgressBar);

                // Clears the flags so that presses on an earlier form do not carry over.
                _bLike = false;
                _bApri = false;
                #endregion

            }
            catch (System.Threading.ThreadAbortException ex)
            {
                // An abort during construction ends the constructor quietly. CreaForm resets the
                // abort.
                return;
            }
        }

        #endregion

        #region EventHandling della GUI

        /// <summary>
        ///  Gestisce l'evento di <see cref="Form.Load"/>.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Load_Form(object sender, System.EventArgs e)
        {

            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            // Centres horizontally on the owner. With owner Left 100 and Width 1000, x = 100 +
            // (1000-732)/2 = 234. The y value uses the owner's height only and does not add the
            // owner's Top. Without an owner (SetOwner not called) the form keeps its location.
            if (_owner != null)
            {
                int locx = _owner.Left + (_owner.Width - this.Width) / 2;
                int locy = (_owner.Height - this.Height) / 2;
                System.Drawing.Point onPoint = new System.Drawing.Point(locx, locy);
                this.DesktopLocation = onPoint;
            }
            // The first message becomes the bottom of the stack. RemoveAllStaticMessage falls back
            // to it.
            _messages.Add(_message);
            _staticMessage.Text = _message;

            // _url must be an absolute URI or a rooted file path. ExecTransform later splits the
            // same string at its last backslash.
            System.Uri uri = new System.Uri(_url);

            // Audio is muted while the page loads, if the core is already ready, and turned back
            // on in Shown_Form, once the form is visible.
            if (_wbWebView2.CoreWebView2 != null) _wbWebView2.CoreWebView2.IsMuted = true;
            _wbWebView2.Source = uri;

            _boucingProgressBar.BlockNr = 12;
            _boucingProgressBar.BlockWidth = 16;

            _boucingProgressBar.Visible = true;
            _boucingProgressBar.Start();

            // _ThisForm is published and _formReady is set only here. The waits in RunApp and Stop
            // therefore end only once the form has loaded.
            this.Show();
            _ThisForm = this;
            _formReady.Set();
            System.Windows.Forms.Application.DoEvents();
        }
        /// <summary>
        /// Gestisce l'evento Shown: riattiva l'audio del browser
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Shown_Form(object sender, System.EventArgs e)
        {
            // The core may not be initialised yet, and Stop sets _wbWebView2 to null.
            if (_wbWebView2 != null && _wbWebView2.CoreWebView2 != null) {
                _wbWebView2.CoreWebView2.IsMuted = false;
            }
        }
        #region Paint Rounded Form
        /// <summary>
        /// Aggiunge alla forma un border in tinta con il web browser del CPM
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint(e);
            using (System.Drawing.Pen pen = new System.Drawing.Pen(System.Drawing.Color.Navy))
            {
                // Width - 1 and Height - 1 are used because DrawRectangle also draws the right and
                // bottom edges. For a 732x475 form, the border ends at pixels 731 and 474, the
                // last visible ones.
                System.Drawing.Rectangle rectangle = new System.Drawing.Rectangle(new System.Drawing.Point(0, 0), new System.Drawing.Size(this.Width - 1, this.Height - 1));
                e.Graphics.DrawRectangle(pen, rectangle);
            }
        }
        #endregion

        /// <summary>
        /// Returns true when a subkey of the package repository key starts with
        /// "Microsoft.MicrosoftEdge_". A missing key gives false. An exception shows a message box
        /// and returns the value found so far.
        /// </summary>
        private bool EdgePresente()
        {
            bool edgePresente = false;

            try
            {
                using (Microsoft.Win32.RegistryKey key =
                    Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(
                        @"Local Settings\Software\Microsoft\Windows\CurrentVersion\AppModel\PackageRepository\Packages\"))
                {
                    if (key != null)
                    {
                        // Get the sub keys of the Packages.
                        string[] names = key.GetSubKeyNames();
                        foreach (var name in names)
                        {
                            if (name.StartsWith("Microsoft.MicrosoftEdge_"))
                            {
                                edgePresente = true;
                                break;
                            }
                        }
                    }
                }

                return edgePresente;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "EdgePresente");
                return edgePresente;
            }
        }

        private string GetBrowserPath(string sBrowserName)
        {
            string path = string.Empty;
            // Tries the WOW6432Node view first and falls back to the native key.
            Microsoft.Win32.RegistryKey registrykey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\Clients\StartMenuInternet");

            if (registrykey == null)
                registrykey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Clients\StartMenuInternet");

            string[] subkeys = registrykey.GetSubKeyNames();
            for (int i = 0; i < subkeys.Length; i++)
            {
                // The match is case-insensitive and only needs to be contained in the name. The
                // first matching subkey wins.
                if (subkeys[i].ToUpper().Contains(sBrowserName.ToUpper()))
                {
                    path = registrykey.OpenSubKey(subkeys[i]).OpenSubKey("shell\\open\\command").GetValue(null).ToString();
                    // Strips quotes only when they wrap the whole value.
                    // "\"C:\\Edge\\msedge.exe\"" becomes C:\Edge\msedge.exe. A command with
                    // arguments after the closing quote is returned unchanged. With no match the
                    // result is an empty string.
                    if (path.EndsWith("\"") && path.StartsWith("\""))
                    {
                        path = path.Substring(1, path.Length - 2);
                    }
                    break;
                }
            }

            return path;
        }

        private void btnApri_Click(object sender, System.EventArgs e)
        {
            // There are three paths. An address containing ".xml", in any case, is transformed to
            // HTML and opened with the Edge executable. Other addresses go through the
            // microsoft-edge: protocol. Without Edge, the address is handed to Process.Start as it
            // is.
            if (EdgePresente())
            {
                if (_url.ToLower().Contains(".xml"))
                {
                    string execPath = GetBrowserPath("Microsoft Edge");
                    Process.Start(new ProcessStartInfo() { FileName = execPath, Arguments = "\"" + ExecTransform() + "\"" });
                }
                else
                {
                    Process.Start("microsoft-edge:" + _url);
                }
            }
            else
                Process.Start(_url);

            // Set only after the launch. If Process.Start throws, the flag stays false.
            _bApri = true;
        }

        private string ExecTransform()
        {
            string sUrl = _url;
            XmlDocument modello = new XmlDocument();
            // No external entities or DTDs are resolved while the model is loaded.
            modello.XmlResolver = null;
            try
            {
                modello.Load(sUrl);
            }
            catch (Exception ex)
            {
                // Keeps the original error as the inner exception and adds the file name to the
                // message.
                throw new Exception(("Errore nel parsing del file " + sUrl + "\n" + ex.Message), ex);
            }

            string pathStyleSheetFile = string.Empty;

            XmlNodeList xnl = modello.SelectNodes("processing-instruction('xml-stylesheet')");

            //non è utilizzabile in caso il namespace sia specificato come href
            foreach (XmlNode p in xnl)
            {
                if (p != null && p.Value.Contains("text/xsl"))
                {
                    // Processing-instruction pseudo-attributes are parsed by wrapping them in a
                    // dummy element. The value type="text/xsl" href="style.xsl" becomes <pi
                    // type="text/xsl" href="style.xsl"/>, whose href is "style.xsl". Only the
                    // first text/xsl instruction is used.
                    pathStyleSheetFile = ((XmlElement)modello.ReadNode(XmlReader.Create(new System.IO.StringReader("<pi " + p.Value + "/>")))).GetAttribute("href");
                    break;
                }
            }

            string xslType = string.Empty;
            foreach (XmlNode p in modello.SelectNodes("catalogo"))
            {
                xslType = p.FirstChild.InnerText;
            }

            // Everything up to and including the last backslash. With no backslash, LastIndexOf
            // gives -1, so the prefix is empty and both the stylesheet and result.html resolve
            // against the working directory.
            var containerPath = sUrl.Substring(0, sUrl.LastIndexOf("\\") + 1);
            string xslFile = containerPath + pathStyleSheetFile;

            //D'ora in poi il file rimane un xml, anche se visualizzato come html
            string xmlHtmlFile = sUrl.Substring(0, sUrl.LastIndexOf("\\") + 1) + "result.html";

            XmlReader modelloReader = XmlReader.Create(sUrl);
            XmlWriter htmlWriter = XmlWriter.Create(xmlHtmlFile);

            XslCompiledTransform xsltFile = new XslCompiledTransform();
            // Enables the document() function and disables embedded script.
            XsltSettings xslsettings = new XsltSettings(true, false);
            xsltFile.Load(xslFile, xslsettings, null);

            XsltArgumentList xsargs = new XsltArgumentList();
            XmlUrlResolver resolver = new XmlUrlResolver();
            // The XmlUrlResolver lets document() calls and imports in the stylesheet load further
            // files.
            xsltFile.Transform(modelloReader, xsargs, htmlWriter, resolver);

            modelloReader.Close();
            htmlWriter.Flush();
            htmlWriter.Close();

            return xmlHtmlFile;
        }

        private void btnLike_Click(object sender, System.EventArgs e)
        {
            Button b = sender as Button;
            // Darkens the clicked button as feedback. The flag stays true until the next form is
            // constructed.
            b.BackColor = System.Drawing.Color.DarkGray;
            _bLike = true;
        }
        /// <summary>
        /// Mostra o aggiorna la label statica
        /// </summary>
        /// <param name="pMessage"></param>

        public static void SetStaticMessage(string pMessage)
        {
            // Callable from any thread: the method re-invokes itself on the label's thread. The
            // form must already have been constructed, or _staticMessage is null.
            if (_staticMessage.InvokeRequired)
            {
                SetDynamicMessageDelegate d = new SetDynamicMessageDelegate(SetStaticMessage);
                _staticMessage.Invoke(d, new object[] { pMessage });
                return;
            }
            _staticMessage.Text = pMessage;
        }
        public delegate void SetDynamicMessageDelegate(string pMessage);
        public delegate void RemoveMessageDelegate();
        /// <summary>
        /// rimuove l'ultimo messaggio della stack
        /// nel caso il messaggio resti a null si deve rimuovere la stack
        /// </summary>
        /// 
        public static void RemoveStaticMessage()
        {
            // Pops the top of the stack into the label. With an empty stack, nothing changes.
            if (_staticMessage.InvokeRequired)
            {
                RemoveMessageDelegate d = new RemoveMessageDelegate(RemoveStaticMessage);
                _staticMessage.Invoke(d);

                return;
            }
            if (_messages.Count > 0)
            {
                _staticMessage.Text = _messages[_messages.Count - 1].ToString();
                _messages.RemoveAt((_messages.Count - 1));
            }
        }
        /// <summary>
        /// rimuove tutta la stack dei messaggi memorizzati o sostituisce il messaggio  all'ultimo in lista
        /// nel caso il messaggio resti a null si deve rimuovere la stack
        /// </summary>
        /// 
        public static void RemoveAllStaticMessage()
        {
            if (_staticMessage.InvokeRequired)
            {
                RemoveMessageDelegate d = new RemoveMessageDelegate(RemoveAllStaticMessage);
                _staticMessage.Invoke(d);

                return;
            }
            // Keeps only the bottom entry and shows it. The stack ["A","B","C"] loses indexes 2
            // and 1 and becomes ["A"], and the label shows "A". "A" stays in the list.
            if (_messages.Count > 0)
            {
                for (int i = _messages.Count - 1; i > 0; i--)
                {
                    _messages.RemoveAt(i);
                }
                _staticMessage.Text = _messages[_messages.Count - 1].ToString();
            }

        }
        /// <summary>
        /// Mostra o aggiorna la label statica
        /// </summary>
        /// <param name="message"></param>

        public static void displayStaticMessage(string message)
        {
        }

        #endregion
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // After default hit-testing, a hit on the bare client area is reported as the caption,
            // so dragging it moves the borderless window. Child controls get their own messages,
            // so the buttons still click.
            base.WndProc(ref m);

            if (m.Msg == WM_NCHITTEST)
            {
                if (m.Result == (System.IntPtr)HTCLIENT)
                    m.Result = (System.IntPtr)HTCAPTION;
            }
        }
        protected override System.Windows.Forms.CreateParams CreateParams
        {
            [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, UnmanagedCode = true)]
            get
            {
                System.Windows.Forms.CreateParams cp = base.CreateParams;
                // Adds a drop shadow. The class style is read when the handle is created, so it
                // has to be set here.
                cp.ClassStyle = cp.ClassStyle | CS_DROPSHADOW;
                return cp;
            }
        }

        #region Codice legato al lancio dell'applicazione
        /// <summary>
        /// Crea e lancia la form nel relativo thread in modo da non rallentare il thraed principale.
        /// </summary>

        public static System.Threading.Thread _lthread = null;


        /// <summary>
        /// Thread body. Application.Run returns when Stop calls ExitThread on this thread.
        /// </summary>
        private static void CreaForm()
        {
            try
            {
                System.Windows.Forms.Application.Run(new CWaitFormWithHookBisSafeForm(_backgroudColor));
            }
            catch (System.Threading.ThreadAbortException ex)
            {
                System.Threading.Thread.ResetAbort();
            }
        }

        /// <summary>
        /// The fields are written before the thread starts, so the constructor and Load_Form read
        /// these values. On later calls the existing form uses only Message. The new _url still
        /// changes what "Apri" opens.
        /// </summary>
        public static void RunApp(string Message, string pMostraBottonelike, string url, Forms.waitFormStyle waitFormStyle, System.Drawing.Color pBackColor)
        {
            _message = Message;
            _url = url;
            _backgroudColor = pBackColor;
            _mostraBottoneLike = pMostraBottonelike;

            if (_lthread == null)
            {
                _lthread = new System.Threading.Thread(CreaForm);
                _lthread.SetApartmentState(System.Threading.ApartmentState.STA);
                _lthread.IsBackground = true;
                // Reset before start, so waiters block until this form's Load_Form. Stop leaves
                // the event set.
                _formReady.Reset();
                _lthread.Start();
                // Returns without waiting for the new form. Messages sent before it loads are
                // handled by the else branch's wait.
                System.Windows.Forms.Application.DoEvents();
            }
            else if (_formReady.WaitOne(3000))
            {
                // Pushes the current label text and shows the new message, both on the form's
                // thread, so RemoveStaticMessage can restore it.
                _ThisForm.Invoke(new Action(() =>
                {
                    _messages.Add(_staticMessage.Text);
                    SetStaticMessage(Message);
                }));
            }
            return;

        }

        #endregion
        #region elementi legati allo spinning wait
        private static BouncingProgressBar _boucingProgressBar;
        private static System.Windows.Forms.Label _staticMessage;
        private static System.Windows.Forms.WebBrowser _wb;
        private static WebView2 _wbWebView2;
        /// <summary>
        /// Set in Load_Form and cleared by Stop. RunApp and Stop use it as the Invoke target.
        /// </summary>
        private static CWaitFormWithHookBisSafeForm _ThisForm;
        /// <summary>
        /// A manual-reset event: once set, repeated waits return at once until RunApp resets it for
        /// a new thread.
        /// </summary>
        private static System.Threading.ManualResetEvent _formReady = new System.Threading.ManualResetEvent(false);

 
        /// <summary>
        /// The accesses shown run on the form's thread: in Load_Form, through Invoke in RunApp, or
        /// via the Remove methods. Stop clears it.
        /// </summary>
        private static System.Collections.ArrayList _messages = new System.Collections.ArrayList();

        private const int WM_NCHITTEST = 0x84;
        private const int HTCLIENT = 1;
        private const int HTCAPTION = 2;
        private const int CS_DROPSHADOW = 0x00020000;


        #endregion
        #region Stop

        public static void Stop()
        {
            try
            {
                // Waits for Load_Form to set _ThisForm (massimo 3 secondi).
                if (_lthread != null) _formReady.WaitOne(3000);
                // If the form never loaded or has no handle, nothing is invoked and only the
                // references are cleared below.
                if (_ThisForm != null && _ThisForm.IsHandleCreated)
                {
                    _ThisForm.Invoke(new Action(() =>
                    {
                        _boucingProgressBar?.Stop();
                        _boucingProgressBar?.Reset();

                        // Libera il controllo del browser per evitare blocchi
                        if (_wbWebView2 != null)
                        {
                            _wbWebView2.Stop();
                            // Disposing the browser here releases it before the thread's message
                            // loop ends.
                            _wbWebView2.Dispose();
                            _wbWebView2 = null;
                        }

                        _messages.Clear();
                        // Ends the Application.Run started in CreaForm, so the thread can finish
                        // and the Join below can return.
                        Application.ExitThread();
                    }));
                }

                // Aspetta la terminazione del thread (massimo 3 secondi)
                _lthread?.Join(3000);
                // Cleared even on timeout, so the next RunApp starts a new thread.
                _lthread = null;
                _ThisForm = null;
            }
            catch (Exception ex)
            {
                string s = "Si è verificato un errore nel metodo FWaitWithHookForm.Stop. Errore " + ex.Message
                    + "\n" + ex.StackTrace;
                // The references are also cleared on failure, so a later RunApp does not reuse a
                // broken form.
                _lthread = null;
                _ThisForm = null;
            }
        }
        #endregion
    }

}
