/*
 * UserControl that fills itself with a ProgressBar. While Start has enabled a 10 ms WinForms
 * timer, it advances the bar one step per tick, slowing as it climbs so it keeps moving without
 * finishing. Stop pauses the timer, and Reset rewinds only the value, not the interval or divisor.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace VALLAREX.Utils.Windows.Forms
{
  public class InfinitelyProgressBar : UserControl
  {
    private System.ComponentModel.IContainer components;
    private int _minimum;
    private System.Windows.Forms.ProgressBar progressBar;
    private System.Windows.Forms.Timer timerInfinitely;
    private int _maximum = 1500;
    private int _divisor = 500;
    private System.Drawing.Color _barColor = System.Drawing.Color.DarkBlue;

    public InfinitelyProgressBar()
    {
      InitializeComponent();

      this.SetStyle(ControlStyles.UserPaint |
                    ControlStyles.AllPaintingInWmPaint |
                    ControlStyles.DoubleBuffer,
                    true);

      progressBar.Minimum = _minimum;
      progressBar.Maximum = _maximum;
      // Half the maximum: with the default 1500, the first slowdown happens at value 750.
      _divisor = _maximum / 2;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.progressBar = new System.Windows.Forms.ProgressBar();
        this.timerInfinitely = new System.Windows.Forms.Timer(this.components);
        this.SuspendLayout();
        // 
        // progressBar
        // 
        this.progressBar.Dock = System.Windows.Forms.DockStyle.Fill;
        this.progressBar.Location = new System.Drawing.Point(0, 0);
        this.progressBar.Name = "progressBar";
        this.progressBar.Size = new System.Drawing.Size(256, 16);
        this.progressBar.TabIndex = 0;
        // 
        // timerInfinitely
        // 
        this.timerInfinitely.Interval = 10;
        this.timerInfinitely.Tick += new System.EventHandler(this.timerInfinitely_Tick);
        // 
        // InfinitelyProgressBar
        // 
        this.BackColor = System.Drawing.SystemColors.ControlLightLight;
        this.Controls.Add(this.progressBar);
        this.Name = "InfinitelyProgressBar";
        this.Size = new System.Drawing.Size(256, 16);
        this.ResumeLayout(false);
    }

    public System.Drawing.Color ProgressBarColor
    {
        get { return _barColor; }
        set 
        { 
            _barColor = value;
            this.Invalidate();
        }
    }

    public int minimum
    {
        set
        {
            _minimum = value;
            progressBar.Minimum = _minimum;
        }
    }

    public int maximum
    {
        set
        {
            _maximum = value;
            progressBar.Maximum = _maximum;
            // Math.Max keeps the divisor at least 1, so the modulo in the tick handler cannot
            // divide by zero, for example with a maximum of 1.
            _divisor = Math.Max(1, _maximum / 2);
        }
    }

    private void timerInfinitely_Tick(object sender, EventArgs e)
    {
      // Value stops at _maximum - 10. Each time it reaches a multiple of _divisor, the divisor
      // halves and the interval doubles: with 1500, value 750 gives 20 ms and divisor 375, 1125
      // gives 40 ms and 187, 1309 gives 80 ms and 93.
      if (progressBar.Value < _maximum - 10)
      {
        progressBar.Value++;

        if ((progressBar.Value % _divisor) == 0)
        {
          _divisor /= 2;

          if (_divisor <= 0)
          {
            _divisor = 1;
          }

          timerInfinitely.Interval += timerInfinitely.Interval;
        }
      }
    }

    public void Start()
    {
      timerInfinitely.Enabled = true;
    }

    public void Stop()
    {
      timerInfinitely.Enabled = false;
    }

    public void Reset()
    {
      progressBar.Value = progressBar.Minimum;
    }
 }
}
