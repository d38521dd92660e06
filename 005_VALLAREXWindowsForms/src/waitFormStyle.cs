namespace VALLAREX.Windows.Forms
{
  /// <summary>
  /// Internet is 0 and thus the default; waitFormType likewise defaults to Bouncing. The styles
  /// after Hourglass show the Internet picture. Bounce and Wait are the bouncing bar that
  /// CWaitForm asks for as Bouncing.
  /// </summary>
  public enum waitFormStyle
  {
    Internet,
    Copy,
    Gear,
    Hourglass,
    normal,
    f01,
    waitFormProgressBarScrolling
  }

  public enum waitFormType
  {
    Bouncing,
    Linear,
    Infinitively,
    Bounce = Bouncing,
    Wait = Bouncing
  }
}
