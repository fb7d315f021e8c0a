using System.Drawing.Drawing2D;

namespace System.Windows.Forms
{
  /// <summary>
  /// Defines constant values that represent the possible style of the TabControl.
  /// </summary>
  public enum TabStyle
  {
    /// <summary>
    /// None is the first member, so it is the default value.
    /// </summary>
    None,
    Default,
    VisualStudio,
    Rounded,
    Angled,
    Chrome
  }
}
