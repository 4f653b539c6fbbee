/*
 * Declares an internal notify-icon data layout for native interop, and two delegate types that
 * take a window Message by reference, one of which returns a bool.
 */
using Microsoft.WindowsCE.Forms;
using System;
using System.Drawing.Imaging;


namespace OpenNETCF.WinAPI
{
	//NOTIFYICONDATA structure
	internal struct NOTIFYICONDATA
	{
		public int cbSize;
		public IntPtr hWnd;
		public uint uID;
		public uint uFlags;
		public uint uCallbackMessage;
		public IntPtr hIcon;
	};

	public delegate void AfterIconMessageEventHandler(ref Message msg);
	public delegate bool BeforeIconMessageEventHandler(ref Message msg);
}
