/*
 * Two enums for a wait form: its visual style and its motion type.
 */
namespace VALLAREX.Utils.Windows.Forms
{
  public enum waitFormStyle
  {
    Internet,
    Copy,
    Gear,
    Hourglass
  }

  public enum waitFormType
  {
    Bouncing,
    Linear,
    Infinitively
  }
}
