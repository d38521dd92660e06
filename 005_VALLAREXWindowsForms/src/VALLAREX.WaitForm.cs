/*
 * Shows an FWaitForm from any thread by running it on a separate background thread that owns a
 * hidden helper form and its message loop. The first display call starts that thread and blocks
 * until the helper form has loaded; later calls reuse it. Each display call builds a new
 * FWaitForm, configures it, queues its Start onto the helper thread, and blocks until the wait
 * form signals its m_AutoResetEvent. Message and bar updates go through Invoke, and removeWaitForm
 * stops the form on the helper thread and clears the static reference.
 */
using System;
using System.Windows.Forms;
using System.Threading;

using VALLAREX.Windows.Forms;


namespace VALLAREX.Windows.Forms
{
  /// <summary>
  /// Summary description for WaitForm.
  /// </summary>
  public static class CWaitForm
  {
    /// <summary>
    /// Signaled by the helper form's Load handler. pfInitSTAIfRequired waits on it so no caller
    /// uses m_FormInNewSTA before its message loop is running.
    /// </summary>
    private static AutoResetEvent m_mainformev = new AutoResetEvent(false);
    private static object m_CreateFormInNewSTALock = new object(); 
    // static fields
    private static FWaitForm _waitForm;
    /// <summary>
    /// Created once on the helper thread and kept afterwards. BeginInvoke and Invoke on it run code
    /// on that thread.
    /// </summary>
    private static Form m_FormInNewSTA ;
    private static void CreateWaitFormAndInitSTAIfRequired() {
      _waitForm = new FWaitForm();
      pfInitSTAIfRequired();
    }

    /// <summary>
    /// Same as CreateWaitFormAndInitSTAIfRequired, but passes a background color to the new wait
    /// form.
    /// </summary>
    private static void Init(System.Drawing.Color pBackColor)
    {
      _waitForm = new FWaitForm(pBackColor);
      pfInitSTAIfRequired();
    }
      
    /// <summary>
    /// Thread entry point: Application.Run blocks here, running the message loop, until the helper
    /// form closes.
    /// </summary>
    private static void RunApp() 
    {
      m_FormInNewSTA = new Form();
      // Hidden, zero-sized, minimized and kept out of the taskbar and Alt+Tab; its only job is to
      // own the message loop.
      m_FormInNewSTA.Visible = false;//so it doesn't show on alt-tab 
      m_FormInNewSTA.Size = new System.Drawing.Size(0, 0);
      m_FormInNewSTA.ControlBox = false;
      m_FormInNewSTA.ShowInTaskbar= false;
      m_FormInNewSTA.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      m_FormInNewSTA.WindowState = FormWindowState.Minimized;
      
      m_FormInNewSTA.Text = "";
      m_FormInNewSTA.Load += new System.EventHandler(m_Form_Load); 
      Application.Run(m_FormInNewSTA);
    }
    
    private static void m_Form_Load(object sender,System.EventArgs e)
    {
      ((Form)sender).Visible = false;
      m_mainformev.Set();
    }
    
    /// <summary>
    /// Double-checked lock: the outer null test skips locking once the helper exists, and the inner
    /// test stops two first callers from each starting a thread. The thread is a background thread,
    /// so it does not keep the process alive.
    /// </summary>
    private static void   pfInitSTAIfRequired() {
      if (m_FormInNewSTA == null) {
        lock (m_CreateFormInNewSTALock) {
          if (m_FormInNewSTA == null) {
            // The other form isn't constructing
            Thread t = new Thread(new ThreadStart(RunApp));
            t.IsBackground=true;
            t.Start();
            //wait till the form is loaded
            m_mainformev.WaitOne();
          }
        }
      }
    }

   
    // Public scope methods:
    // Static show methods:
    public static void displayWaitFormBouncing(string staticMessage, string dynamicMessage, waitFormStyle waitFormStyle, System.Drawing.Color pBackColor) {
      // This overload always centers the form on screen.
      Init(pBackColor);
      _waitForm.WaitFormStyle = waitFormStyle;
      _waitForm.WaitFormType = waitFormType.Bouncing;
      _waitForm.VALLAREXFormStartPosition = VALLAREXFormStartPosition.CenterScreen;

      _waitForm.SetStaticMessage(staticMessage);
      _waitForm.SetDynamicMessage(dynamicMessage);
      // Start runs asynchronously on the helper thread. The WaitOne below then holds the caller
      // until the wait form sets its event.
      m_FormInNewSTA.BeginInvoke(new ThreadStart(_waitForm.Start));
      _waitForm.m_AutoResetEvent.WaitOne();
    }

    public static void displayWaitFormBouncing(string staticMessage, string dynamicMessage, waitFormStyle waitFormStyle, VALLAREXFormStartPosition formStartPosition) {
      CreateWaitFormAndInitSTAIfRequired();
      _waitForm.VALLAREXFormStartPosition = formStartPosition;   
      _waitForm.WaitFormStyle = waitFormStyle;
      _waitForm.WaitFormType = waitFormType.Bouncing;
      _waitForm.SetStaticMessage(staticMessage);
      _waitForm.SetDynamicMessage(dynamicMessage);
      m_FormInNewSTA.BeginInvoke(new ThreadStart(_waitForm.Start));
      _waitForm.m_AutoResetEvent.WaitOne();
    }

    public static void displayWaitFormBouncing(string staticMessage, string dynamicMessage, waitFormStyle waitFormStyle) {
      displayWaitFormBouncing(staticMessage, dynamicMessage, waitFormStyle, VALLAREXFormStartPosition.CenterScreen);
    }
    public static void displayWaitFormBouncing(string staticMessage, string dynamicMessage) {
      // Defaults: Internet style, empty dynamic message and, through the next overload,
      // CenterScreen.
      displayWaitFormBouncing(staticMessage, dynamicMessage, waitFormStyle.Internet);
    }
    public static void displayWaitFormBouncing(string staticMessage) {
      displayWaitFormBouncing(staticMessage, string.Empty, waitFormStyle.Internet);
    }
    public static void displayWaitFormBouncing(string staticMessage, VALLAREXFormStartPosition formStartPosition) {
      displayWaitFormBouncing(staticMessage, string.Empty, waitFormStyle.Internet, formStartPosition);
    }

    public static void displayWaitFormLinear(string staticMessage, int minimum, int maximum, string dynamicMessage, waitFormStyle waitFormStyle, VALLAREXFormStartPosition formStartPosition) {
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
    
    
    public static void displayWaitFormLinear(string staticMessage, int minimum, int maximum, string dynamicMessage, waitFormStyle waitFormStyle) {
      displayWaitFormLinear(staticMessage, minimum, maximum, dynamicMessage, waitFormStyle, VALLAREXFormStartPosition.CenterScreen);
    }
    public static void displayWaitFormLinear(string staticMessage, int minimum, int maximum, string dynamicMessage) {
      displayWaitFormLinear(staticMessage, minimum, maximum, dynamicMessage, waitFormStyle.Internet);
    }
    public static void displayWaitFormLinear(string staticMessage, int minimum, int maximum) {
      displayWaitFormLinear(staticMessage, minimum, maximum, string.Empty);
    }


    // infinity
    public static void displayWaitFormInfinitively(string staticMessage, string dynamicMessage, int maximum, waitFormStyle waitFormStyle, VALLAREXFormStartPosition formStartPosition) {
      // The maximum is passed to the wait form; the shorter overloads pass 1000.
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
    public static void displayWaitFormInfinitively(string staticMessage, string dynamicMessage, int maximum, waitFormStyle waitFormStyle) {
      displayWaitFormInfinitively(staticMessage, dynamicMessage, maximum, waitFormStyle, VALLAREXFormStartPosition.CenterScreen);
    }
    public static void displayWaitFormInfinitively(string staticMessage, string dynamicMessage, waitFormStyle waitFormStyle) {
      displayWaitFormInfinitively(staticMessage, dynamicMessage, 1000, waitFormStyle, VALLAREXFormStartPosition.CenterScreen);
    }
    public static void displayWaitFormInfinitively(string staticMessage, string dynamicMessage, waitFormStyle waitFormStyle, VALLAREXFormStartPosition pVALLAREXFormStartPosition) {
      displayWaitFormInfinitively(staticMessage, dynamicMessage, 1000, waitFormStyle, pVALLAREXFormStartPosition);
    }

    public static void displayWaitFormInfinitively(string staticMessage, string dynamicMessage) {
      displayWaitFormInfinitively(staticMessage, dynamicMessage, waitFormStyle.Internet);
    }
    public static void displayWaitFormInfinitively(string staticMessage) {
      displayWaitFormInfinitively(staticMessage, string.Empty);
    }
    // Set methods
    public static void displayDynamicMessage(string message)
    {
      // A null reference means no form has been shown or it was removed, so the call does nothing.
      if (_waitForm != null)
      {
        // Invoke runs SetDynamicMessage on the thread that owns the wait form and blocks until it
        // returns.
        _waitForm.Invoke(new FWaitForm.SetDynamicMessageDelegate(_waitForm.SetDynamicMessage), new object[] { message });
      }
    }

    public static void displayStaticMessage(string message)
    {
      if (_waitForm != null)
      {
        // Uses the dynamic-message delegate type to call SetStaticMessage.
        _waitForm.Invoke(new FWaitForm.SetDynamicMessageDelegate(_waitForm.SetStaticMessage), new object[] { message });
      }
    }
    // Determine state properties
    public static bool IsWaitFormActive{
      // True from a display call until removeWaitForm. It reports only whether the reference is
      // set.
      get{ 
        if (_waitForm == null)
          return false;
        else 
          return true;
      }
    }

    // Set Linear bar position
    public static void setLinearBarValue(int value)
    {
      if (_waitForm != null)
      {
        _waitForm.Invoke(new FWaitForm.SetLinearBarValueDelegate(_waitForm.SetLinearBarValue), new object[] { value });
      }
    }
    // Remove form static
    public static void removeWaitForm()
    {
      if (_waitForm != null)
      {
        // Stop runs on the helper thread, which keeps running for the next display call. The
        // reference is cleared only after Stop returns.
        m_FormInNewSTA.Invoke(new FWaitForm.StopDelegate(_waitForm.Stop));
        _waitForm = null;
      }
    }
  }
}
