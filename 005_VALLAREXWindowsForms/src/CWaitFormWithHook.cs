/*
 * Shows one wait form at a time from static calls and runs it on a background STA thread, so the
 * form keeps painting while the calling thread is busy. The first display call starts that thread,
 * which runs a hidden, zero-size form only to keep a message loop going. Later work is sent to
 * that thread through Invoke or BeginInvoke on this hidden form. Each display method sets up an
 * FWaitWithHookForm, posts its Start to the pump thread, and then blocks on the form's
 * m_AutoResetEvent. Message and bar updates are invoked on the wait form. removeWaitForm either
 * restores a stacked static message or stops the form and clears the shared reference.
 */
using System;
using System.Collections;

using System.Windows.Forms;
using System.Drawing;
using System.Threading;

using VALLAREX.Windows.Forms;

namespace VALLAREX.Windows.Forms
{
    #region Classe idonea a creare la pseudo-trasparenza del wait
    /// <summary>
    /// Questa classe viene utilizzata per eseguire le animazioni bozzanti sulla form
    /// </summary>
    public static class CWaitFormWithHook
    {
        #region elementi generici
        /// <summary>
        /// Riferimento statico alla form. Visto che i metodi di questa classe sono solo statici.
        /// </summary>
        private static System.Collections.ArrayList _messages = new System.Collections.ArrayList();
        /// <summary>
        /// The current wait form, or null when none is active. IsWaitFormActive and every update
        /// method test this reference.
        /// </summary>
        private static FWaitWithHookForm _waitForm;
        /// <summary>
        /// Given to each new wait form in Init and CreateWaitFormAndInitSTAIfRequired. Set it
        /// before a display call, because forms that already exist do not pick up the change.
        /// </summary>
        private static System.Windows.Forms.Form _owner = null;
        #endregion
        #region Metodi relativi alle form

        public static void SetOwner(System.Windows.Forms.Form pFormOwner)
        {
            _owner = pFormOwner;
        }
        /// <summary>
        /// Returns false when no wait form exists; otherwise the form reports the state.
        /// </summary>
        public static bool GetUserPressLike()
        {
            return _waitForm != null && _waitForm.GetLike();
        }
        public static bool GetUserPressOpen()
        {
            return _waitForm != null && _waitForm.GetApri();
        }

        /// <summary>
        /// A form that already exists is stopped first, and Invoke waits for that Stop to finish on
        /// the pump thread before the reference is overwritten. The replacement is built on the
        /// caller's thread, and the pump thread is started afterwards if needed.
        /// </summary>
        private static void CreateWaitFormAndInitSTAIfRequired()
        {
            if (_waitForm != null)
            {
                m_FormInNewSTA.Invoke(new FWaitWithHookForm.StopDelegate(_waitForm.Stop));
            }
            _waitForm = new FWaitWithHookForm();
            _waitForm.SetOwner(_owner);
            pfInitSTAIfRequired();
        }

        /// <summary>
        /// Unlike CreateWaitFormAndInitSTAIfRequired, this does not stop an earlier form. Its only
        /// caller returns before reaching it when a form exists.
        /// </summary>
        private static void Init(Color pBackColor)
        {
            _waitForm = new FWaitWithHookForm(pBackColor);
            _waitForm.SetOwner(_owner);
            pfInitSTAIfRequired();
        }

        /// <summary>
        /// Body of the STA thread. m_FormInNewSTA is assigned here, and this hidden form serves
        /// only as a target for Invoke and BeginInvoke.
        /// </summary>
        private static void RunApp()
        {
            // nota: non si permette di chiudere la form
            m_FormInNewSTA = new Form();
            m_FormInNewSTA.Visible = false;
            m_FormInNewSTA.Size = new System.Drawing.Size(0, 0);
            m_FormInNewSTA.ControlBox = false;
            m_FormInNewSTA.ShowInTaskbar = false;
            m_FormInNewSTA.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            m_FormInNewSTA.WindowState = FormWindowState.Minimized;
            m_FormInNewSTA.Text = string.Empty;
            m_FormInNewSTA.Load += new EventHandler(m_Form_Load);
            // Blocks for the thread's lifetime. Load fires once the loop has started, so the
            // handle exists when the waiting caller is released.
            Application.Run(m_FormInNewSTA);
        }

        /// <summary>
        /// Hides the form again and signals the thread that is waiting in pfInitSTAIfRequired.
        /// </summary>
        private static void m_Form_Load(object sender, EventArgs e)
        {
            ((Form)sender).Visible = false;
            m_mainformev.Set();
        }

        /// <summary>
        /// The volatile flag skips the lock once the thread has started. Inside the lock, the null
        /// test keeps a second caller from starting another thread.
        /// </summary>
        private static void pfInitSTAIfRequired()
        {
            if (!m_STAReady)
            {
                lock (m_CreateFormInNewSTALock)
                {
                    if (m_FormInNewSTA == null)
                    {
                        Thread _lthread;                        
                        _lthread = new Thread(RunApp);
                        _lthread.SetApartmentState(ApartmentState.STA);
                        _lthread.IsBackground = true;
                        _lthread.Start();
                        // Waits for m_Form_Load. Without it, the BeginInvoke in the display
                        // methods could find m_FormInNewSTA still null or without a handle.
                        m_mainformev.WaitOne();
                        m_STAReady = true;
                    }
                }
            }
        }
        #endregion

        #region elementi legati allo spinning wait e ai messaggi parametrizzati o no
        /// <summary>
        /// Mostra la form di attesa per operazioni particolarmente lunghe senza gestione di progress bar e con
        /// un messaggio statico ed uno parametrizzato
        /// e stile di base Interner Explorer
        /// </summary>
        /// <param name="staticMessage"></param>
        /// <param name="dynamicMessage"></param>
        ///
        public static void displayWaitFormBouncing(string staticMessage, string dynamicMessage, string url, waitFormStyle waitFormStyle, System.Drawing.Color pBackColor)
        {
            // With a form already showing, no second form opens. The current static message is
            // pushed, the new one is shown, and the URL is changed. For nested calls "A" then "B":
            // _messages holds "A" and the label shows "B". The first removeWaitForm restores "A",
            // and the second stops the form.
            if (_waitForm != null)
            {
                _messages.Add(_waitForm.GetStaticMessage());
                displayStaticMessage(staticMessage);
                _waitForm.SetURL(url);
                return;
            }

            Init(pBackColor);
            _waitForm.WaitFormStyle = waitFormStyle;
            _waitForm.WaitFormType = waitFormType.Bouncing;
            _waitForm.VALLAREXFormStartPosition = VALLAREXFormStartPosition.CenterScreen;
            _waitForm.SetStaticMessage(staticMessage);
            _waitForm.SetDynamicMessage(dynamicMessage);
            // Start is posted rather than invoked. This thread then waits on the form's event, so
            // the method returns only after that event is set.
            m_FormInNewSTA.BeginInvoke(new ThreadStart(_waitForm.Start));
            _waitForm.m_AutoResetEvent.WaitOne();


        }
        /// <summary>
        /// Mostra la form di attesa per operazioni particolarmente lunghe senza gestione di progress bar e con
        /// un messaggio statico ed uno parametrizzato
        /// e stile di base Interner Explorer
        /// </summary>
        /// <param name="staticMessage"></param>
        /// <param name="dynamicMessage"></param>
        ///
        public static void displayWaitFormBouncing(string staticMessage, string dynamicMessage, waitFormStyle waitFormStyle, VALLAREXFormStartPosition formStartPosition)
        {
            // Unlike the URL overload, this replaces any existing form instead of stacking
            // messages.
            CreateWaitFormAndInitSTAIfRequired();
            _waitForm.VALLAREXFormStartPosition = formStartPosition;
            _waitForm.WaitFormStyle = waitFormStyle;
            _waitForm.WaitFormType = waitFormType.Bouncing;
            _waitForm.SetStaticMessage(staticMessage);
            _waitForm.SetDynamicMessage(dynamicMessage);
            m_FormInNewSTA.BeginInvoke(new ThreadStart(_waitForm.Start));

            _waitForm.m_AutoResetEvent.WaitOne();

        }
        /// <summary>
        /// Mostra la form di attesa per operazioni particolarmente lunghe senza gestione di progress bar e con
        /// un messaggio statico ed uno parametrizzato
        /// </summary>
        /// <param name="staticMessage"></param>
        /// <param name="dynamicMessage"></param>
        ///
        public static void displayWaitFormBouncing(string staticMessage, string dynamicMessage, waitFormStyle waitFormStyle)
        {

            displayWaitFormBouncing(staticMessage, dynamicMessage, waitFormStyle, VALLAREXFormStartPosition.CenterScreen);

        }
        /// <summary>
        /// The shorter overloads fill in CenterScreen, waitFormStyle.Internet and an empty dynamic
        /// message.
        /// </summary>
        public static void displayWaitFormBouncing(string staticMessage, string dynamicMessage)
        {

            displayWaitFormBouncing(staticMessage, dynamicMessage, waitFormStyle.Internet);

        }
        public static void displayWaitFormBouncing(string staticMessage)
        {

            displayWaitFormBouncing(staticMessage, string.Empty, waitFormStyle.Internet);
        }
        public static void displayWaitFormBouncing(string staticMessage, VALLAREXFormStartPosition formStartPosition)
        {

            displayWaitFormBouncing(staticMessage, string.Empty, waitFormStyle.Internet, formStartPosition);
        }

        #endregion

        #region elementi legati alla progress bar
        /// <summary>
        /// minimum and maximum are copied to the form before Start. They give the range for later
        /// setLinearBarValue calls.
        /// </summary>
        public static void displayWaitFormLinear(string staticMessage, int minimum, int maximum, string dynamicMessage, waitFormStyle waitFormStyle, VALLAREXFormStartPosition formStartPosition)
        {
            CreateWaitFormAndInitSTAIfRequired();
            _waitForm.VALLAREXFormStartPosition = formStartPosition;
            _waitForm.WaitFormStyle = waitFormStyle;
            _waitForm.WaitFormType = waitFormType.Linear;

            _waitForm.minimum = minimum;
            _waitForm.maximum = maximum;
            _waitForm.SetStaticMessage(staticMessage);
            _waitForm.SetDynamicMessage(dynamicMessage);
            m_FormInNewSTA.BeginInvoke(new ThreadStart(_waitForm.Start));
            _waitForm.m_AutoResetEvent.WaitOne();
        }
        public static void displayWaitFormLinear(string staticMessage, int minimum, int maximum, string dynamicMessage, waitFormStyle waitFormStyle)
        {

            displayWaitFormLinear(staticMessage, minimum, maximum, dynamicMessage, waitFormStyle, VALLAREXFormStartPosition.CenterScreen);

        }
        public static void displayWaitFormLinear(string staticMessage, int minimum, int maximum, string dynamicMessage)
        {
            displayWaitFormLinear(staticMessage, minimum, maximum, dynamicMessage, waitFormStyle.Internet);

        }
        public static void displayWaitFormLinear(string staticMessage, int minimum, int maximum)
        {
            displayWaitFormLinear(staticMessage, minimum, maximum, string.Empty);
        }
        #endregion


        #region elementi legati alla progress bar bouncing
        /// <summary>
        /// The shorter overloads pass 1000 as maximum.
        /// </summary>
        public static void displayWaitFormInfinitively(string staticMessage, string dynamicMessage, int maximum, waitFormStyle waitFormStyle, VALLAREXFormStartPosition formStartPosition)
        {
            CreateWaitFormAndInitSTAIfRequired();
            _waitForm.VALLAREXFormStartPosition = formStartPosition;
            _waitForm.WaitFormStyle = waitFormStyle;
            _waitForm.WaitFormType = waitFormType.Infinitively;
            _waitForm.maximum = maximum;
            _waitForm.VALLAREXFormStartPosition = formStartPosition;
            _waitForm.SetStaticMessage(staticMessage);
            _waitForm.SetDynamicMessage(dynamicMessage);
            m_FormInNewSTA.BeginInvoke(new ThreadStart(_waitForm.Start));
            _waitForm.m_AutoResetEvent.WaitOne();
        }
        public static void displayWaitFormInfinitively(string staticMessage, string dynamicMessage, int maximum, waitFormStyle waitFormStyle)
        {
            displayWaitFormInfinitively(staticMessage, dynamicMessage, maximum, waitFormStyle, VALLAREXFormStartPosition.CenterScreen);
        }
        public static void displayWaitFormInfinitively(string staticMessage, string dynamicMessage, waitFormStyle waitFormStyle)
        {
            displayWaitFormInfinitively(staticMessage, dynamicMessage, 1000, waitFormStyle, VALLAREXFormStartPosition.CenterScreen);
        }
        public static void displayWaitFormInfinitively(string staticMessage, string dynamicMessage, waitFormStyle waitFormStyle, VALLAREXFormStartPosition pVALLAREXFormStartPosition)
        {
            displayWaitFormInfinitively(staticMessage, dynamicMessage, 1000, waitFormStyle, pVALLAREXFormStartPosition);
        }
        public static void displayWaitFormInfinitively(string staticMessage, string dynamicMessage)
        {
            displayWaitFormInfinitively(staticMessage, dynamicMessage, waitFormStyle.Internet);
        }
        public static void displayWaitFormInfinitively(string staticMessage)
        {
            displayWaitFormInfinitively(staticMessage, string.Empty);
        }
        #endregion
        /// <summary>
        /// Mostra o aggiorna la label dinamica
        /// </summary>
        /// <param name="message"></param>
        public static void displayDynamicMessage(string message)
        {
            // Does nothing while no form is active. Invoke returns only after the label has
            // changed on the form's thread.
            if (_waitForm != null)
            {
                _waitForm.Invoke(new FWaitWithHookForm.SetDynamicMessageDelegate(_waitForm.SetDynamicMessage), new object[] { message });
            }
        }
        /// <summary>
        /// Mostra o aggiorna la label statica
        /// </summary>
        /// <param name="message"></param>

        public static void displayStaticMessage(string message)
        {
            // Same rules as displayDynamicMessage, applied to the static label.
            if (_waitForm != null)
            {
                _waitForm.Invoke(new FWaitWithHookForm.SetDynamicMessageDelegate(_waitForm.SetStaticMessage), new object[] { message });
            }
        }
        /// <summary>
        /// True from the first display call until the removeWaitForm call that finds no stacked
        /// messages.
        /// </summary>
        public static bool IsWaitFormActive
        {
            get
            {
                return _waitForm != null;
            }
        }
        /// <summary>
        /// Setta il valore della barra lineare
        /// </summary>
        /// <param name="value"></param>
        public static void setLinearBarValue(int value)
        {
            // The value is meant to lie within the minimum and maximum given to
            // displayWaitFormLinear.
            if (_waitForm != null)
            {
                _waitForm.Invoke(new FWaitWithHookForm.SetLinearBarValueDelegate(_waitForm.SetLinearBarValue), new object[] { value });
            }
        }

        /// <summary>
        /// Each call undoes one level. It pops a stacked message if one exists, and otherwise stops
        /// the form. Exceptions are caught and not rethrown, so the caller continues.
        /// </summary>
        public static void removeWaitForm()
        {
            try
            {
                if (_waitForm != null)
                {

                    if (_messages.Count > 0)
                    {
                        displayStaticMessage(_messages[_messages.Count - 1].ToString());
                        _messages.RemoveAt((_messages.Count - 1));
                    }
                    else
                    {
                        // Stop runs on the pump thread. The thread and m_FormInNewSTA stay alive
                        // and are reused by the next display call.
                        m_FormInNewSTA.Invoke(new FWaitWithHookForm.StopDelegate(_waitForm.Stop));

                        // With the reference cleared, the next display call creates a new form.
                        _waitForm = null;
                    }

                }

            }
            catch (System.Exception ex)
            {
                string s = "Si è verificato un errore nel metodo FWaitWithHookForm.Stop. Errore " + ex.Message
                    + "\n" + ex.StackTrace;
            }

        }

        #region variabili globali xl aprtura della form in un threadSTA dedicato

        /// <summary>
        /// Created and owned by the STA thread in RunApp.
        /// </summary>
        private static Form m_FormInNewSTA = null;
        /// <summary>
        /// Set once by m_Form_Load when the pump thread is ready.
        /// </summary>
        private static AutoResetEvent m_mainformev = new AutoResetEvent(false);
        private static object m_CreateFormInNewSTALock = new object();
        /// <summary>
        /// Volatile, so callers that read it outside the lock see the value written by the thread
        /// that started the pump.
        /// </summary>
        private static volatile bool m_STAReady = false;

        #endregion
    }
    #endregion
}
