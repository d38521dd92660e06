using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
namespace VALLAREX.Utils.Windows.Forms
{
    /// <summary>
    /// Public class holding all the implementation to use the WaitForm.
    /// Every single method of this class should call FWaitForm's method as soon as possible:
    /// to achieve this we make use of a working thread (m_FormInNewSTA method) which create a
    /// dummy hidden forms and wait for FWaitForm method to be called.
    /// </summary>
    public static class CWaitForm
    {
        #region Variables
        /// <summary>
        /// progress bar type value
        /// </summary>
        private static FWaitForm.ViewModeEnum _viewMode = FWaitForm.ViewModeEnum.standard;

        /// <summary>
        /// defineBackColor type value
        /// </summary>
        private static Color _backColor = SystemColors.ControlLight;

        /// <summary>
        /// AutoResetEvent objects instanced here.
        /// </summary>
        private static AutoResetEvent m_mainformev = new AutoResetEvent(false);

        /// <summary>
        /// Lock object
        /// </summary>
        private static object m_CreateFormInNewSTALock = new object();

        /// <summary>
        /// Reference to m_FormInNewSTA form
        /// </summary>
        private static Form m_FormInNewSTA;

        /// <summary>
        /// Reference to m_WaitForm
        /// </summary>
        private static FWaitForm _waitForm;

        /// <summary>
        /// Parameters used to invoke the int m_WaitForm in case of stacking.
        /// </summary>
        private static List<WFParams> _callStack = new List<WFParams>();

        /// <summary>
        /// WaitForm dispose delegate
        /// </summary>
        private static WaitFormDiposeDelegate _waitFormDispose;
        #endregion

        #region internal class

        /// <summary>
        /// WaitForm parameters
        /// </summary>
        class WFParams
        {
            /// <summary>
            /// WaitFormStyle value
            /// </summary>
            public waitFormStyle WaitFormStyle;

            /// <summary>
            /// WaitFormType value
            /// </summary>
            public waitFormType WaitFormType;

            /// <summary>
            /// Start position
            /// </summary>
            public VALLAREXFormStartPosition StartPosition;

            /// <summary>
            /// Static message
            /// </summary>
            public string staticMessage;

            /// <summary>
            /// Dynamic message
            /// </summary>
            public string DynamicMessage;

            /// <summary>
            /// Background color
            /// </summary>
            public Color BackColor;

            /// <summary>
            /// minimum value of the LinearProgress
            /// </summary>
            public int minimun;

            /// <summary>
            /// maximum value of the LinearProgress
            /// </summary>
            public int maximun;

            /// <summary>
            /// Fil the class with the information from the waitform
            /// </summary>
            /// <param name="fwf">WaitForm</param>
            public WFParams(FWaitForm fwf)
            {
                // Snapshots the visible form's settings so removeWaitForm can rebuild it once a
                // nested form is removed. The current progress value is not captured, so a
                // restored linear bar starts again from its minimum setting.
                this.WaitFormStyle = fwf.WaitFormStyle;
                this.WaitFormType = fwf.WaitFormType;
                this.StartPosition = fwf.VALLAREXFormStartPosition;
                this.staticMessage = fwf.StaticMessage;
                this.DynamicMessage = fwf.DynamicMessage;
                this.BackColor = fwf.BackColor;
                this.maximun = fwf.maximum;
                this.minimun = fwf.minimum;
            }
        } 

        /// <summary>
        /// Delegate used to clear the WaitForm on its own thread
        /// </summary>
        private delegate void WaitFormDiposeDelegate();
        #endregion

        #region Proprieties
        /// <summary>
        /// Set the Progresses skin
        /// </summary>
        public static FWaitForm.ViewModeEnum ViewMode
        {
            get
            {
                return _viewMode;
            }
            set
            {
                _viewMode = value;
                // Whatever is assigned, the stored mode always ends up as standard, so the getter
                // never returns any other value.
                _viewMode = FWaitForm.ViewModeEnum.standard;    // Force standard
            }
        }

        /// <summary>
        /// Set the waitform skin color
        /// </summary>
        public static Color BackColor
        {
            get
            {
                return _backColor;
            }
            set
            {
                // Affects only wait forms created after the change. The Bouncing overloads that
                // take pBackColor use that color instead.
                _backColor = value;
            }
        }
        #endregion

        #region Main Control Methods
        /// <summary>
        /// Dispose wait form if created
        /// </summary>
        private static void CreateWaitFormAndInitSTAIfRequired()
        {
            // Uses the static BackColor as the skin color of the new form.
            CreateWaitFormAndInitSTAIfRequired(_backColor);
        }

        /// <summary>
        /// Dispose wait form if created
        /// </summary>
        /// <param name="pBackColor">form backcolor</param>
        private static void CreateWaitFormAndInitSTAIfRequired(Color pBackColor)
        {
            // A form already on screen is pushed onto _callStack and disposed before the new one
            // replaces it. This is how calls nest: each removeWaitForm pops and redisplays the
            // previous form.
            if (_waitForm != null)
            {
                StoreCurrent();
            }

            // The form object is created on the calling thread before the worker thread is
            // ensured. Its Start is queued onto the dummy form's thread later.
            _waitForm = new FWaitForm(_viewMode, pBackColor);

            // Create the dummy form if not done yet while controlling concurrent access
            pfInitSTAIfRequired();
        }

        /// <summary>
        /// Store current waitform if any. This permit to create a new dummy waitform without
        /// effecting current one visibility.
        /// </summary>
        private static void StoreCurrent()
        {
            // The snapshot must be taken before WFClear, because WFParams reads properties of the
            // live form.
            _callStack.Add(new WFParams(_waitForm));

            // The form has to be disposed on the thread that owns its window, so a caller on
            // another thread goes through a blocking Invoke. The delegate is created once and then
            // reused.
            if (_waitForm.InvokeRequired)
            {
                if (_waitFormDispose == null)
                {
                    _waitFormDispose = new WaitFormDiposeDelegate(WFClear);
                }

                _waitForm.Invoke(_waitFormDispose);
            }
            else
            {
                WFClear();
            }
        }

        /// <summary>
        /// Clear the current waitform
        /// </summary>
        private static void WFClear()
        {
            // After this, _waitForm stays null until the caller assigns the replacement.
            _waitForm.Dispose();
            _waitForm = null;
        }

        /// <summary>
        /// Create and run Windows Thread with our dummy form
        /// </summary>
        private static void RunApp()
        {
            // Create a dummy form on this thread.
            m_FormInNewSTA = new Form();
            // The dummy form is hidden, zero-sized, minimized and kept out of the taskbar. Its
            // only job is to own the worker thread's message loop and serve as the Invoke and
            // BeginInvoke target.
            m_FormInNewSTA.Visible = false;
            m_FormInNewSTA.Size = new Size(0, 0);
            m_FormInNewSTA.ControlBox = false;
            m_FormInNewSTA.ShowInTaskbar = false;
            m_FormInNewSTA.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            m_FormInNewSTA.WindowState = FormWindowState.Minimized;
            m_FormInNewSTA.Text = "";

            // Load fires once Application.Run has created the window handle. Invoke and
            // BeginInvoke only work after that point, so the ready signal is raised from Load.
            m_FormInNewSTA.Load += new EventHandler(m_Form_Load);

            // Run a message loop on this thread. This will end when user closes mainForm.
            Application.Run(m_FormInNewSTA);
        }

        /// <summary>
        /// Hide dummy form when it get shown.
        /// </summary>
        /// <param name="sender">Current Form</param>
        /// <param name="e">Event arguments</param>
        private static void m_Form_Load(object sender, EventArgs e)
        {
            ((Form)sender).Visible = false;

            // We can now signal parent thread that our form is ready
            m_mainformev.Set();
        }

        /// <summary>
        /// Create a work thread in case of non gui thread usages.
        /// In this way a user can avoid to block the main UI thread if
        /// this component is in use
        /// </summary>
        private static void pfInitSTAIfRequired()
        {
            // Double-checked creation. The unlocked test skips the lock once the dummy form
            // exists, and the second test under the lock stops two racing callers from starting
            // two threads.
            if (m_FormInNewSTA == null)
            {
                bool bLocked = false;
                try
                {
                    // With the ref overload, bLocked becomes true only if the lock was actually
                    // taken, so the finally block releases only a lock this call holds.
                    Monitor.Enter(m_CreateFormInNewSTALock, ref bLocked);

                    // This method can be invoked any number of time, we 
                    // test if the thread has already been created
                    // to avoid to create a new one.
                    // We Need a thread to isolate the main thread in case
                    // in which we are blocked on SHOW methods.
                    if (m_FormInNewSTA == null)
                    {
                        Thread thrdGC = new
                        Thread(new System.Threading.ThreadStart(RunApp));
                        // As a background thread, the wait-form message loop never keeps the
                        // process alive on its own.
                        thrdGC.IsBackground = true;
                        // The caller then blocks while still holding the lock, until Load signals
                        // that the dummy form has a handle. m_mainformev is an AutoResetEvent, so
                        // that single Set releases exactly one waiting thread.
                        thrdGC.Start();

                        // Wait dummy form creation before contiunue in order to let
                        // calling thread to use the propriety .Invoke.
                        m_mainformev.WaitOne();
                    }
                }
                finally
                {
                    if (bLocked)
                    {
                        Monitor.Exit(m_CreateFormInNewSTALock);
                    }
                }
            }
        }
        #endregion

        #region Public Methods
        #region displayWaitFormBouncing
        /// <summary>
        /// Show WaitForm with bouncing progress bar
        /// </summary>
        /// <param name="staticMessage">Static message</param>
        /// <param name="dynamicMessage">Dynamic message</param>
        /// <param name="waitFormStyle">Icon style</param>
        /// <param name="pBackColor">skin color</param>
        public static void displayWaitFormBouncing(string staticMessage, string dynamicMessage, waitFormStyle waitFormStyle, Color pBackColor)
        {
            displayWaitFormBouncing(staticMessage, dynamicMessage, waitFormStyle, pBackColor, VALLAREXFormStartPosition.CenterScreen);
        }

        /// <summary>
        /// Show WaitForm with bouncing progress bar
        /// </summary>
        /// <param name="staticMessage">Static message</param>
        /// <param name="dynamicMessage">Dynamic message</param>
        /// <param name="waitFormStyle">Icon style</param>
        /// <param name="pBackColor">skin color</param>
        /// <param name="formStartPosition">Start position</param>
        public static void displayWaitFormBouncing(string staticMessage, string dynamicMessage, waitFormStyle waitFormStyle, Color pBackColor, VALLAREXFormStartPosition formStartPosition)
        {
            // Order matters: the form is created first (stacking any current one) and the worker
            // thread ensured. Only then are properties set and Start queued.
            CreateWaitFormAndInitSTAIfRequired(pBackColor);

            _waitForm.WaitFormStyle = waitFormStyle;
            _waitForm.WaitFormType = waitFormType.Bouncing;
            _waitForm.VALLAREXFormStartPosition = formStartPosition;
            _waitForm.SetStaticMessage(staticMessage);
            _waitForm.SetDynamicMessage(dynamicMessage);

            // Start runs asynchronously on the dummy form's thread. The wait form therefore lives
            // in that thread's message loop and keeps painting while the calling thread is busy.
            m_FormInNewSTA.BeginInvoke(new System.Threading.ThreadStart(_waitForm.Start));

            // The call does not return until the new form signals its m_AutoResetEvent, so callers
            // can rely on the form having started.
            _waitForm.m_AutoResetEvent.WaitOne();
        }

        /// <summary>
        /// Show WaitForm with bouncing progress bar
        /// </summary>
        /// <param name="staticMessage">Static message</param>
        /// <param name="dynamicMessage">Dynamic message</param>
        /// <param name="waitFormStyle">Icon style</param>
        /// <param name="formStartPosition">Start position</param>
        public static void displayWaitFormBouncing(string staticMessage, string dynamicMessage, waitFormStyle waitFormStyle, VALLAREXFormStartPosition formStartPosition)
        {
            // This overload takes no color and uses the static BackColor.
            CreateWaitFormAndInitSTAIfRequired();

            _waitForm.VALLAREXFormStartPosition = formStartPosition;
            _waitForm.WaitFormStyle = waitFormStyle;
            _waitForm.WaitFormType = waitFormType.Bouncing;
            _waitForm.SetStaticMessage(staticMessage);
            _waitForm.SetDynamicMessage(dynamicMessage);

            m_FormInNewSTA.BeginInvoke(new System.Threading.ThreadStart(_waitForm.Start));

            _waitForm.m_AutoResetEvent.WaitOne();
        }

        /// <summary>
        /// Show WaitForm with bouncing progress bar
        /// </summary>
        /// <param name="staticMessage">Static message</param>
        /// <param name="dynamicMessage">Dynamic message</param>
        /// <param name="waitFormStyle">Icon style</param>
        public static void displayWaitFormBouncing(string staticMessage, string dynamicMessage, waitFormStyle waitFormStyle)
        {
            displayWaitFormBouncing(staticMessage, dynamicMessage, waitFormStyle, VALLAREXFormStartPosition.CenterScreen);
        }

        /// <summary>
        /// Show WaitForm with bouncing progress bar
        /// </summary>
        /// <param name="staticMessage">Static message</param>
        /// <param name="dynamicMessage">Dynamic message</param>
        public static void displayWaitFormBouncing(string staticMessage, string dynamicMessage)
        {
            displayWaitFormBouncing(staticMessage, dynamicMessage, waitFormStyle.Internet);
        }

        /// <summary>
        /// Show WaitForm with bouncing progress bar
        /// </summary>
        /// <param name="staticMessage">Static message</param>
        public static void displayWaitFormBouncing(string staticMessage)
        {
            // Defaults are an empty dynamic message, the Internet icon style and a centered
            // position.
            displayWaitFormBouncing(staticMessage, string.Empty, waitFormStyle.Internet);
        }

        /// <summary>
        /// Show WaitForm with bouncing progress bar
        /// </summary>
        /// <param name="staticMessage">Static message</param>
        /// <param name="formStartPosition">Start position</param>
        public static void displayWaitFormBouncing(string staticMessage, VALLAREXFormStartPosition formStartPosition)
        {
            displayWaitFormBouncing(staticMessage, string.Empty, waitFormStyle.Internet, formStartPosition);
        }
        #endregion

        #region displayWaitFormLinear
        /// <summary>
        /// Show WaitForm with linear progress bar
        /// </summary>
        /// <param name="staticMessage">Static message</param>
        /// <param name="minimum">Minimum value of the linear progress</param>
        /// <param name="maximum">Maximum value of the linear progress</param>
        /// <param name="dynamicMessage">Dynamic message</param>
        /// <param name="waitFormStyle">Icon style</param>
        /// <param name="formStartPosition">Start position</param>
        public static void displayWaitFormLinear(string staticMessage, int minimum, int maximum, string dynamicMessage, waitFormStyle waitFormStyle, VALLAREXFormStartPosition formStartPosition)
        {
            // Linear forms always use the static BackColor. minimum and maximum are passed to the
            // form without any checks here.
            CreateWaitFormAndInitSTAIfRequired();

            _waitForm.VALLAREXFormStartPosition = formStartPosition;
            _waitForm.WaitFormStyle = waitFormStyle;
            _waitForm.WaitFormType = waitFormType.Linear;
            _waitForm.minimum = minimum;
            _waitForm.maximum = maximum;
            _waitForm.SetStaticMessage(staticMessage);
            _waitForm.SetDynamicMessage(dynamicMessage);

            m_FormInNewSTA.BeginInvoke(new System.Threading.ThreadStart(_waitForm.Start));

            _waitForm.m_AutoResetEvent.WaitOne();
        }

        /// <summary>
        /// Show WaitForm with linear progress bar
        /// </summary>
        /// <param name="staticMessage">Static message</param>
        /// <param name="minimum">Minimum value of the linear progress</param>
        /// <param name="maximum">Maximum value of the linear progress</param>
        /// <param name="dynamicMessage">Dynamic message</param>
        /// <param name="waitFormStyle">Icon style</param>
        public static void displayWaitFormLinear(string staticMessage, int minimum, int maximum, string dynamicMessage, waitFormStyle waitFormStyle)
        {
            displayWaitFormLinear(staticMessage, minimum, maximum, dynamicMessage, waitFormStyle, VALLAREXFormStartPosition.CenterScreen);
        }

        /// <summary>
        /// Show WaitForm with linear progress bar
        /// </summary>
        /// <param name="staticMessage">Static message</param>
        /// <param name="minimum">Minimum value of the linear progress</param>
        /// <param name="maximum">Maximum value of the linear progress</param>
        /// <param name="dynamicMessage">Dynamic message</param>
        public static void displayWaitFormLinear(string staticMessage, int minimum, int maximum, string dynamicMessage)
        {
            displayWaitFormLinear(staticMessage, minimum, maximum, dynamicMessage, waitFormStyle.Internet);
        }

        /// <summary>
        /// Show WaitForm with linear progress bar
        /// </summary>
        /// <param name="staticMessage">Static message</param>
        /// <param name="minimum">Minimum value of the linear progress</param>
        /// <param name="maximum">Maximum value of the linear progress</param>
        public static void displayWaitFormLinear(string staticMessage, int minimum, int maximum)
        {
            displayWaitFormLinear(staticMessage, minimum, maximum, string.Empty);
        }
        #endregion

        #region displayWaitFormInfinitively
        /// <summary>
        /// Show WaitForm with infinitively progress bar
        /// </summary>
        /// <param name="staticMessage">Static message</param>
        /// <param name="dynamicMessage">Dynamic message</param>
        /// <param name="maximum">maximum value of the linear progress (infinitively dynamic)</param>
        /// <param name="waitFormStyle">Icon style</param>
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

            m_FormInNewSTA.BeginInvoke(new System.Threading.ThreadStart(_waitForm.Start));

            _waitForm.m_AutoResetEvent.WaitOne();
        }

        /// <summary>
        /// Show WaitForm with infinitively progress bar
        /// </summary>
        /// <param name="staticMessage">Static message</param>
        /// <param name="dynamicMessage">Dynamic message</param>
        /// <param name="maximum">maximum value of the linear progress (infinitively dynamic)</param>
        /// <param name="waitFormStyle">Icon style</param>
        public static void displayWaitFormInfinitively(string staticMessage, string dynamicMessage, int maximum, waitFormStyle waitFormStyle)
        {
            displayWaitFormInfinitively(staticMessage, dynamicMessage, maximum, waitFormStyle, VALLAREXFormStartPosition.CenterScreen);
        }

        /// <summary>
        /// Show WaitForm with infinitively progress bar
        /// </summary>
        /// <param name="staticMessage">Static message</param>
        /// <param name="dynamicMessage">Dynamic message</param>
        /// <param name="waitFormStyle">Icon style</param>
        public static void displayWaitFormInfinitively(string staticMessage, string dynamicMessage, waitFormStyle waitFormStyle)
        {
            // When no maximum is given, the infinite bar uses 1000.
            displayWaitFormInfinitively(staticMessage, dynamicMessage, 1000, waitFormStyle, VALLAREXFormStartPosition.CenterScreen);
        }

        /// <summary>
        /// Show WaitForm with infinitively progress bar
        /// </summary>
        /// <param name="staticMessage">Static message</param>
        /// <param name="dynamicMessage">Dynamic message</param>
        /// <param name="waitFormStyle">Icon style</param>
        public static void displayWaitFormInfinitively(string staticMessage, string dynamicMessage, waitFormStyle waitFormStyle, VALLAREXFormStartPosition pVALLAREXFormStartPosition)
        {
            displayWaitFormInfinitively(staticMessage, dynamicMessage, 1000, waitFormStyle, pVALLAREXFormStartPosition);
        }

        /// <summary>
        /// Show WaitForm with infinitively progress bar
        /// </summary>
        /// <param name="staticMessage">Static message</param>
        /// <param name="dynamicMessage">Dynamic message</param>
        public static void displayWaitFormInfinitively(string staticMessage, string dynamicMessage)
        {
            displayWaitFormInfinitively(staticMessage, dynamicMessage, waitFormStyle.Internet);
        }

        /// <summary>
        /// Show WaitForm with infinitively progress bar
        /// </summary>
        /// <param name="staticMessage">Static message</param>
        public static void displayWaitFormInfinitively(string staticMessage)
        {
            displayWaitFormInfinitively(staticMessage, string.Empty);
        }
        #endregion

        #region removeWaitForm
        /// <summary>
        /// Remove current WaitForm if any
        /// </summary>
        public static void removeWaitForm()
        {
            // Calling this with no active form does nothing, so extra calls simply have no effect.
            if (_waitForm != null)
            {
                // Stop runs synchronously on the dummy form's thread. _waitForm is cleared only
                // after Stop returns.
                m_FormInNewSTA.Invoke(new FWaitForm.StopDelegate(_waitForm.Stop));
                _waitForm = null;

                // Recupero overlapped wait form
                if (_callStack.Count > 0)
                {
                    // Last in, first out: the most recent snapshot is removed and redisplayed
                    // through the normal display methods. Only the Bouncing restore reuses the
                    // saved BackColor; the other types get the current static BackColor.
                    WFParams l_wfp = _callStack[_callStack.Count - 1];
                    _callStack.RemoveAt(_callStack.Count - 1);

                    switch (l_wfp.WaitFormType)
                    {
                        case waitFormType.Bouncing:
                            displayWaitFormBouncing(l_wfp.staticMessage, l_wfp.DynamicMessage, l_wfp.WaitFormStyle, l_wfp.BackColor, l_wfp.StartPosition);
                            break;
                        case waitFormType.Infinitively:
                            displayWaitFormInfinitively(l_wfp.staticMessage, l_wfp.DynamicMessage, l_wfp.maximun, l_wfp.WaitFormStyle, l_wfp.StartPosition);
                            break;
                        case waitFormType.Linear:
                            displayWaitFormLinear(l_wfp.staticMessage, l_wfp.minimun, l_wfp.maximun, l_wfp.DynamicMessage, l_wfp.WaitFormStyle, l_wfp.StartPosition);
                            break;
                        default:
                            // A snapshot of an unknown type is discarded without showing anything.
                            break;
                    }
                }
            }
        }
        #endregion

        #region displayDynamicMessage
        /// <summary>
        /// Show another dynamic message during WaitForm displaying
        /// </summary>
        /// <param name="message">Dynamic message</param>
        public static void displayDynamicMessage(string message)
        {
            if (_waitForm != null)
            {
                // Invoke on the wait form runs SetDynamicMessage on the form's own thread and
                // blocks until it returns. With no active form, the message is dropped.
                _waitForm.Invoke(new FWaitForm.SetDynamicMessageDelegate(_waitForm.SetDynamicMessage), new object[] { message });
            }
        }
        #endregion

        #region setLinearBarValue
        /// <summary>
        /// Very useful method to set the value of the linear progress bar
        /// </summary>
        /// <param name="value">Value to set</param>
        public static void setLinearBarValue(int value)
        {
            if (_waitForm != null)
            {
                // The value is set on the form's thread, and the caller blocks until that is done.
                // With no active form, the value is ignored.
                _waitForm.Invoke(new FWaitForm.SetLinearBarValueDelegate(_waitForm.SetLinearBarValue), new object[] { value });
            }
        }
        #endregion

        #region IsWaitFormActive
        /// <summary>
        /// Check if there is active WaitForm
        /// </summary>
        public static bool IsWaitFormActive
        {
            get
            {
                // True from the moment a form is created until removeWaitForm clears it, including
                // while a nested form has replaced an earlier one.
                if (_waitForm == null)
                    return false;
                else
                    return true;
            }
        }
        #endregion

        #endregion
    }
}
