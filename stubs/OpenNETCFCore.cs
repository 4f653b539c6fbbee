// Stand-in for OpenNETCF.WinAPI.Core, which calls into the Pocket PC's own system. The clipboard
// is handed on to the desktop clipboard, and an error code's text comes from the runtime's Win32
// error texts. Only the members that Pocket Drink Mixer and its OpenNETCF files call are here.
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace OpenNETCF.WinAPI
{
	public class Core
	{
		public const int FORMAT_MESSAGE_ALLOCATE_BUFFER = 0x00000100;
		public const int FORMAT_MESSAGE_FROM_SYSTEM = 0x00001000;

		public static string GetClipboardText()
		{
			return Clipboard.GetText();
		}

		/// <summary>
		/// Empty text empties the clipboard, as on the device.
		/// </summary>
		public static void SetClipboardText(string text)
		{
			Clipboard.SetDataObject(text, true);
		}

		/// <summary>
		/// In the form FORMAT_MESSAGE_ALLOCATE_BUFFER | FORMAT_MESSAGE_FROM_SYSTEM only: puts the text of the
		/// error code dwMessageId into a new buffer, to be freed with LocalFreeCE, and returns its
		/// length in characters.
		/// </summary>
		public static int FormatMessage(int dwFlags, int lpSource, int dwMessageId, int dwLanguageId,
			out IntPtr lpBuffer, int nSize, IntPtr[] Arguments)
		{
			string text = new Win32Exception(dwMessageId).Message;
			lpBuffer = Marshal.StringToHGlobalUni(text);
			return text.Length;
		}

		public static IntPtr LocalFreeCE(IntPtr hMem)
		{
			Marshal.FreeHGlobal(hMem);
			return IntPtr.Zero;
		}
	}
}
