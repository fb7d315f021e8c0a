// Stand-in for the Windows API Code Pack taskbar library, which no package registry serves.
// The program only holds a jump list reference (PriveTix.ConfigurationClass.webweaverJumpList);
// the Windows 7 taskbar itself is not rebuilt.
namespace Microsoft.WindowsAPICodePack.Taskbar
{
	/// <summary>Jump list of the program's taskbar button (plain stand-in, no taskbar behind it).</summary>
	public class JumpList
	{
	}
}
namespace Microsoft.WindowsAPICodePack.Shell
{
}
