/*
 * Turns .cur files into Windows Forms cursors through the Win32 LoadImageA call, and sets or
 * resets a given form's cursor with them.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;

namespace Spectrum
{
    public class clsCursors
	{
		const Int32 IMAGE_CURSOR = 2;
		/// <summary>
		/// With this flag LoadImageA reads the name as a file path rather than a resource name,
		/// which is why hinst is zero.
		/// </summary>
		const Int32 LR_LOADFROMFILE = 16;
        [DllImport("user32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern IntPtr LoadImageA(IntPtr hinst, 
			string lpszName, Int32 uType, 
			Int32 cxDesired, Int32 cyDesired, 
			Int32 fuLoad);
        [DllImport("user32", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern Int64 DestroyCursor(Int64 hCursor);
        
		// Load Cursor from File
		public Cursor GetCursor(Form callingForm, string cursorFileName, Int32 xSize, Int32 ySize)
		{
			IntPtr ptrCursor;
			try
			{
				// A zero width or height here makes LoadImageA use the cursor's own size from the
				// file.
				ptrCursor = LoadImageA(IntPtr.Zero, cursorFileName, IMAGE_CURSOR, 
					xSize, ySize, LR_LOADFROMFILE);
			}
			catch (EntryPointNotFoundException)
			{
				// Mono has no user32 LoadImageA: its Cursor reads the .cur file itself.
				return new Cursor(cursorFileName);
			}
			// If LoadImageA failed, the handle is zero and this constructor throws
			// ArgumentException.
			return new Cursor(ptrCursor);
		}
		public void ChangeCursor(Form callingForm, string cursorFileName, Int32 xSize, Int32 ySize)
		{
			IntPtr ptrCursor;
			ptrCursor = LoadImageA(IntPtr.Zero, cursorFileName, IMAGE_CURSOR, 
				xSize, ySize, LR_LOADFROMFILE);
			callingForm.Cursor = new Cursor(ptrCursor);
		}
		public void ResetCursor(Form callingForm)
		{
			callingForm.Cursor = Cursors.Default;
		}
	}
}
