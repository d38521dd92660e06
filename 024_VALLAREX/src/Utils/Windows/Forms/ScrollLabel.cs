/*
 * A label whose text scrolls upward in a loop. Start runs a hesitation timer that stops itself on
 * its first elapse and starts the scroll timer; each scroll tick moves the text up one pixel and
 * repaints. OnPaint measures the text wrapped to the control width, stores that size for the tick
 * handler and draws at the current vertical offset. Once the text has moved fully above the top,
 * the offset jumps back to the control's height so the text re-enters from the bottom.
 */
namespace VALLAREX.Utils.Windows.Forms
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Drawing;

    public class ScrollLabel : UserControl
    {

        // declaring private variables
        private System.Timers.Timer tmrScroll;

        /// <summary>
        /// Waits before scrolling begins. It has no synchronizing object, so its Elapsed runs on a
        /// thread-pool thread, where it only switches timers.
        /// </summary>
        private System.Timers.Timer tmrInit;
        private const int DEF_SCROLL_INTERVAL = 100; // default scroll interval
        private const int MIN_SCROLL_INTERVAL = 20; // Min scroll interval
        private const int MAX_SCROLL_INTERVAL = 2000; // Max scroll interval

        private const int DEF_INITIAL_INTERVAL = 10;// default hesitation interval
        private const int MIN_INITIAL_INTERVAL = 10; // min hesitation interval
        private const int MAX_INITIAL_INTERVAL = 10000; // max hesitation interval
        /// <summary>
        /// Vertical position in pixels of the text's top edge; it starts at 0 and is not reset by
        /// Start.
        /// </summary>
        private int _tempOffset;
        private System.Drawing.StringFormat _strFormat;


        /// <summary>
        /// Text size from the most recent paint; the scroll handler uses its height to tell when
        /// the text has left the top.
        /// </summary>
        private System.Drawing.SizeF tempsize = new SizeF(0, 0);


        // default constructor
        public ScrollLabel()
        {

            this.tmrInit = new System.Timers.Timer();
            this.tmrInit.Enabled = false;
            this.tmrInit.Interval = DEF_INITIAL_INTERVAL;
            tmrInit.Elapsed += new System.Timers.ElapsedEventHandler(this.tmrInit_Elapsed);


            this.tmrScroll = new System.Timers.Timer();
            this.tmrScroll.Enabled = false;
            this.tmrScroll.Interval = DEF_SCROLL_INTERVAL;
            // Elapsed is marshalled onto the control's thread, so the handler can change the
            // offset and call Invalidate there.
            this.tmrScroll.SynchronizingObject = this;
            tmrScroll.Elapsed += new System.Timers.ElapsedEventHandler(this.tmrScroll_Elapsed);

            this._strFormat = new System.Drawing.StringFormat();
            this._strFormat.Alignment = StringAlignment.Near;
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                                   ControlStyles.DoubleBuffer, true);


        }
        // declaring public properties

        [Category("Behavior"), DefaultValue(DEF_INITIAL_INTERVAL)]
        [Description("Initial wait interval before start scroling")]
        public int Hesitation
        {
            get
            {
                return Convert.ToInt32(this.tmrInit.Interval);
            }
            set
            {

                // Clamped to 10..10000 ms; for example, 5 becomes 10 and 20000 becomes 10000.
                if (value < MIN_INITIAL_INTERVAL)
                {
                    this.tmrInit.Interval = MIN_INITIAL_INTERVAL;
                    return;
                }
                if (value > MAX_INITIAL_INTERVAL)
                {
                    this.tmrInit.Interval = MAX_INITIAL_INTERVAL;
                    return;
                }
                this.tmrInit.Interval = value;
            }
        }

        [Category("Behavior"), DefaultValue(DEF_SCROLL_INTERVAL)]
        [Description("Scrolling interval")]
        public int Interval
        {
            get
            {
                return Convert.ToInt32(this.tmrScroll.Interval);
            }
            set
            {

                // Clamped to 20..2000 ms; for example, 5 becomes 20 and 5000 becomes 2000.
                if (value < MIN_SCROLL_INTERVAL)
                {
                    this.tmrScroll.Interval = MIN_SCROLL_INTERVAL;
                    return;
                }
                if (value > MAX_SCROLL_INTERVAL)
                {
                    this.tmrScroll.Interval = MAX_SCROLL_INTERVAL;
                    return;
                }
                this.tmrScroll.Interval = value;

            }
        }

        [Category("Appearance"), DefaultValue("Near")]
        [Description("Text alignment")]
        public System.Drawing.StringAlignment Alignment
        {
            get
            {
                return this._strFormat.Alignment;
            }
            set
            {
                this._strFormat.Alignment = value;
            }
        }

        // declaring public methods
        public void Start()
        {

            // Restarts from the hesitation phase; the offset keeps its value, so the text resumes
            // where it stopped.
            this.tmrScroll.Stop();
            this.tmrInit.Start();
        }

        public void Stop()
        {
            this.tmrInit.Stop();
            this.tmrScroll.Stop();

        }

        #region overriden methods

        protected override void OnPaint(PaintEventArgs pArgs)
        {
            base.OnPaint(pArgs);
            // The width is limited to the client width so long text wraps; the measured height
            // then decides how far the text must travel.
            tempsize = pArgs.Graphics.MeasureString(this.Text, this.Font, this.ClientRectangle.Width, _strFormat);
            pArgs.Graphics.DrawString(this.Text, this.Font, new SolidBrush(this.ForeColor),
                new RectangleF(new PointF(this.ClientRectangle.X, this._tempOffset), tempsize), _strFormat);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            this.Invalidate();

        }
        #endregion
        #region timer event handlers

        private void tmrInit_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            this.tmrInit.Stop();
            this.tmrScroll.Start();
        }

        private void tmrScroll_Elapsed(object sender,System.Timers.ElapsedEventArgs e)
        {
            // Moves up one pixel per tick until the top reaches minus the text height. With client
            // height 50 and text 20 high, the offset runs down to -20, then jumps to 50.
            if (this._tempOffset > this.ClientRectangle.Y - this.tempsize.Height)
            {
                this._tempOffset--;
            }
            else
            {
                this._tempOffset = this.ClientRectangle.Height;


            }

            this.Invalidate();
        }
        #endregion

    }
}
