/*
 * Wraps a Win32 error code in an exception whose message is the given text followed by the
 * system's description of that code. The description comes from FormatMessage, with a numeric
 * fallback.
 */
using System;
using System.Runtime.InteropServices;

namespace OpenNETCF.WinAPI
{
	/// <summary>
	/// Summary description for WinAPIException.
	/// </summary>
	public class WinAPIException : Exception
	{
		private int win32Error;

		public WinAPIException(string Message) : base(Message + " " + GetErrorMessage(Marshal.GetLastWin32Error()))
		{
			win32Error = Marshal.GetLastWin32Error();
		}

		/// <summary>
		/// Wrapping another exception keeps only its message and records 0 as the error code.
		/// </summary>
		public WinAPIException(Exception ex) : base(ex.Message)
		{
			win32Error = 0;
		}

		public WinAPIException(string Message, int ErrorCode) : base(Message + " " + GetErrorMessage(ErrorCode))
		{
			win32Error = ErrorCode;
		}

		public int Win32Error
		{
			get
			{
				return win32Error;
			}
		}

		internal static string GetErrorMessage(int ErrNo)
		{
			IntPtr msgbuf;

			int len = Core.FormatMessage(
				Core.FORMAT_MESSAGE_ALLOCATE_BUFFER | 
				Core.FORMAT_MESSAGE_FROM_SYSTEM,
				0,
				ErrNo,
				0,
				out msgbuf,
				0, 
				null);

			// A zero length means the system had no text for the code. For example, code 5 gives
			// "Error 5 (0x5)".
			if (len == 0)
			{
				return string.Format("Error {0} (0x{0:X})", ErrNo);
			}
			else
			{
				// Translate the buffer into a .NET String
				string msg = Marshal.PtrToStringUni(msgbuf, len);
				// Free the memory the system allocated for us
				Core.LocalFreeCE(msgbuf);
				return msg;
			}
		}

	}
}
