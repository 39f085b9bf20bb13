// Stands in for gma.System.Windows.UserActivityHook (a system-wide mouse and keyboard hook): while
// started it raises KeyDown for keys pressed in this program's windows.
using System.Windows.Forms;

namespace gma.System.Windows
{
	public class UserActivityHook : IMessageFilter
	{
		public event KeyEventHandler KeyDown;

		public void Start(bool InstallMouseHook, bool InstallKeyboardHook)
		{
			Stop();
			if (InstallKeyboardHook)
				Application.AddMessageFilter(this);
		}

		public void Stop()
		{
			Application.RemoveMessageFilter(this);
		}

		/// <summary>
		/// WM_KEYDOWN and WM_SYSKEYDOWN; a handled key goes no further.
		/// </summary>
		public bool PreFilterMessage(ref Message m)
		{
			if ((m.Msg != 0x100 && m.Msg != 0x104) || KeyDown == null)
				return false;
			KeyEventArgs e = new KeyEventArgs((Keys)(int)m.WParam | Control.ModifierKeys);
			KeyDown(this, e);
			return e.Handled;
		}
	}
}
