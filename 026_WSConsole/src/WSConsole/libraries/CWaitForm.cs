/*
 * Shows a WaitForm on its own background thread and forwards progress settings to it. Settings
 * made before displayWaitForm are stored and then pushed to the form once the thread has started.
 * Afterwards only value and dynamicMessage are forwarded live; changes to minimum, maximum and
 * staticMessage take effect only at the next display. removeWaitForm closes the form and must
 * follow displayWaitForm, because _waitForm is null until then.
 */
using System;
using System.Threading;

namespace WSConsole.libraries
{
    class CWaitForm
    {
        private String _staticMessage = String.Empty;
        private String _dynamicMessage = String.Empty;
        /// <summary>
        /// The two bar modes are mutually exclusive: each setter sets the other flag to the
        /// opposite value.
        /// </summary>
        private Boolean _bouncingBar = true;
        private Boolean _linearBar = false;
        private Int32 _minimum = 0;
        private Int32 _maximum = 100;
        private Int32 _value;
        private WaitForm _waitForm;
        /// <summary>
        /// A non-null _thrd is what tells the setters that the form is showing and can receive
        /// updates.
        /// </summary>
        private Thread _thrd;
        private delegate void CloseCallback();

        public CWaitForm()
        {
        }

        public void displayWaitForm()
        {
            _waitForm = new WaitForm();
            // The thread is a background thread, so it does not keep the process alive after the
            // main thread exits.
            _thrd = new Thread(_waitForm.Start);
            _thrd.IsBackground = true;
            _thrd.Name = "Inizializzazione";
            _thrd.Start();
            _waitForm.bouncingBar = _bouncingBar;
            _waitForm.linearBar = _linearBar;
            _waitForm.minimum = _minimum;
            _waitForm.maximum = _maximum;

            _waitForm.SetStaticMessage(_staticMessage);
            _waitForm.SetDynamicMessage(_dynamicMessage);
        }

        public void removeWaitForm()
        {
            // Stop is passed to the form's Invoke rather than called directly, because the form
            // runs on the thread started in displayWaitForm.
            _waitForm.Invoke(new CloseCallback(_waitForm.Stop));
        }

        public Boolean bouncingBar
        {
            set
            {
                _bouncingBar = value;
                _linearBar = !_bouncingBar;
            }
        }
        public Boolean linearBar
        {
            set
            {
                _linearBar = value;
                _bouncingBar = !_linearBar;
            }
        }

        public Int32 minimum
        {
            get { return _minimum; }
            set { _minimum = value; }
        }

        public Int32 maximum
        {
            get { return _maximum; }
            set { _maximum = value; }
        }

        /// <summary>
        /// Before display the value is only stored; displayWaitForm does not pass _value to the
        /// form.
        /// </summary>
        public Int32 value
        {
            set
            {
                _value = value;
                if (_thrd != null)
                {
                    _waitForm.SetLinearBarValue(_value);
                }
            }
        }

        public String staticMessage
        {
            get { return _staticMessage; }
            set { _staticMessage = value; }
        }

        public String dynamicMessage
        {
            get 
            {
                return _dynamicMessage;
            }
            set
            {
                _dynamicMessage = value;
                if (_thrd != null)
                {
                    _waitForm.SetDynamicMessage(_dynamicMessage);
                }
            }
        }

    }
}
