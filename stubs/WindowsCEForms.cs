// Stand-in for Microsoft.WindowsCE.Forms, the Pocket PC's own forms parts. The input panel is the
// device's on-screen keyboard: here it shows no keyboard and only reports its state and the place
// it takes on the device. Escape stands for the device's input-panel button that puts the keyboard
// away: it sets Enabled to false. Only the members that Pocket Drink Mixer calls are here.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.WindowsCE.Forms
{
	public class InputPanel : IMessageFilter
	{
		private const int WM_KEYDOWN = 0x100;
		private const int VK_ESCAPE = 0x1B;

		private bool enabled = false;

		public InputPanel()
		{
			Application.AddMessageFilter(this);
		}

		/// <summary>
		/// Escape puts the keyboard away; the key still reaches the focused field.
		/// </summary>
		public bool PreFilterMessage(ref System.Windows.Forms.Message m)
		{
			if (m.Msg == WM_KEYDOWN && m.WParam.ToInt32() == VK_ESCAPE)
			{
				Enabled = false;
			}
			return false;
		}

		public event EventHandler EnabledChanged;

		public bool Enabled
		{
			get { return enabled; }
			set
			{
				if (enabled != value)
				{
					enabled = value;
					if (EnabledChanged != null)
					{
						EnabledChanged(this, EventArgs.Empty);
					}
				}
			}
		}

		/// <summary>
		/// The keyboard's rectangle on the device: 240 wide and 80 high, over the bottom of the
		/// 240 x 268 working area.
		/// </summary>
		public Rectangle Bounds
		{
			get { return new Rectangle(0, 268 - 80, 240, 80); }
		}
	}

	/// <summary>
	/// A window message of the device; the OpenNETCF delegates only pass it on.
	/// </summary>
	public struct Message
	{
	}
}
