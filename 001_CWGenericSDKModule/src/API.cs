using System;
using System.Text;
using System.Runtime.InteropServices;

namespace CWGenericSDKModule
{
	/// <summary>
	/// that's a class contains all Win32 stuff that is needed.
	/// </summary>
	public class API
	{
		public static readonly IntPtr HWND_TOPMOST = new IntPtr(-1);
		public static readonly IntPtr HWND_NOTOPMOST = new IntPtr(-2);
		public static readonly IntPtr HWND_TOP = new IntPtr(0);
		public static readonly IntPtr HWND_BOTTOM = new IntPtr(1);


		[DllImport("user32.dll", SetLastError=true)]
		public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y,int cx, int cy, uint uFlags);
		
		[DllImport("user32.dll", SetLastError=true)]
		public static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, int wParam, IntPtr lParam);

		[DllImport("user32.dll", SetLastError=true)]
		public static extern bool GetClientRect(IntPtr hwnd, [In, Out] ref RECT lpRect);

		public struct TOOLINFO 
		{
			public int	cbSize; 
			public int	uFlags; 
			public IntPtr	hwnd; 
			public int	uId; 
			public RECT	rect; 
			public int	hinst; 
			[MarshalAs(UnmanagedType.LPWStr)]
			public string		lpszText; 
				} 

		[StructLayout(LayoutKind.Sequential)]
		public struct RECT 
		{
			public int	left; 
			public int	top; 
			public int	right; 
			public int	bottom; 
		}

		public const uint TTM_ACTIVATE			=	(0x0400 + 1);
		public const uint TTM_SETTOOLINFOW		=	(0x0400 + 54);
		public const uint TTM_ADDTOOLW			=	(0x0400 + 50);
		public const uint TTM_SETMAXTIPWIDTH	=	(0x0400 + 24);
		public const uint TTM_TRACKACTIVATE		=	(0x0400 + 17);

		/// <summary>
		/// The GetSystemMetrics function retrieves various system metrics
		/// and system configuration settings. System metrics are
		/// the dimensions of various Windows operating system elements,
		/// such as the size of a window, the width of a
		/// window border, or the dimensions of an icon.
		/// </summary>
		/// <param name="smIndex">
		/// Type: <b>int</b>
		///
		/// <para>
		/// Specifies the system metric or configuration setting to
		/// retrieve. This parameter can be one of the following Values.
		/// Note that all SM_CX* values are widths and all SM_CY* values
		/// are heights. "Enabled" refers to the appearance of the
		/// item, not the enabled or disabled state of the item.
		/// </para>
		/// </param>
		/// <returns>
		/// <para>
		/// If the function succeeds, the return value is the requested
		/// system metric or configuration flag. If the function fails,
		/// the return value is 0. To get extended error information,
		/// call the <see cref="Marshal.GetLastWin32Error"/> method.
		/// </para>
		/// </returns>
		/// <remarks>
		/// <para><b>Windows NT Note:</b>
		/// </para>
		/// <para>
		/// GetSystemMetrics(SM_CYMENUSIZE) returns the height of the
		/// menu bar up to Windows 2000, but returns the height of a
		/// menu item in Windows XP and beyond.
		/// </para>
		/// <para>
		/// <b>Note:</b> This function is specific to Microsoft
		/// Windows NT/2000/XP based operating systems and has no
		/// equivalent in Windows 95/98/Me.
		/// </para>
		/// <para>
		/// <b>See also:</b> GetSystemMetricsEx
		/// </para>
		/// </remarks>
		[DllImport("user32.dll")]
		public static extern int GetSystemMetrics(int smIndex);

		/// <summary>
		/// marshals GDI+ to Win32 LOGFONT structure
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi)]
		public class LOGFONT
		{
			public LOGFONT()
			{
				lfFaceName = new byte[LF_FACESIZE];
			}

			public void FromFont(System.Drawing.Font font)
			{
                lock(this)
                {
                    System.Drawing.Graphics gfx = System.Drawing.Graphics.FromHwnd(IntPtr.Zero);
                    IntPtr hdc = gfx.GetHdc();

                    lfHeight = -(int)(font.SizeInPoints * (int)gfx.DpiY / 72);
                    gfx.ReleaseHdc(hdc);
                    gfx.Dispose();

                    lfWidth = 0;
                    lfEscapement = 0;
                    lfOrientation = 0;

                    lfWeight = font.Bold ? FW_BOLD : FW_NORMAL;
                    lfItalic = (byte) (font.Italic ? 1 : 0);
                    lfUnderline = (byte) (font.Underline ? 1 :0);
                    lfStrikeOut = (byte) (font.Strikeout ? 1 : 0);

                    lfCharSet = (byte) font.GdiCharSet;
                    lfOutPrecision = OUT_DEFAULT_PRECIS;
                    lfClipPrecision = CLIP_DEFAULT_PRECIS;
                    lfQuality = DEFAULT_QUALITY;
                    lfPitchAndFamily = (byte) (DEFAULT_PITCH | FF_DONTCARE);
                    }

				Array.Clear(lfFaceName, 0, lfFaceName.Length);
				UTF8Encoding enc = new UTF8Encoding();
				byte[] b = enc.GetBytes(font.Name);
				for (int i = 0; i < b.Length && i < LF_FACESIZE - 1; i++)
				{
					lfFaceName[i] = b[i];
				}
			}

			// this is what really needed
			public int		lfHeight;
			public int		lfWidth;
			public int		lfEscapement;
			public int		lfOrientation;
			public int		lfWeight;
			public byte	lfItalic;
			public byte	lfUnderline;
			public byte	lfStrikeOut;
			public byte	lfCharSet;
			public byte	lfOutPrecision;
			public byte	lfClipPrecision;
			public byte	lfQuality;
			public byte	lfPitchAndFamily;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=LF_FACESIZE)]public byte[] lfFaceName;
		}

		// From WinGDI.h
		private const int LF_FACESIZE = 32;

		private const int FW_NORMAL = 400;
		private const int FW_BOLD = 700;

		private const int OUT_DEFAULT_PRECIS = 0;
		private const int CLIP_DEFAULT_PRECIS = 0;
		private const int DEFAULT_QUALITY = 0;
		private const int DEFAULT_PITCH = 0;
		private const int FF_DONTCARE = 0;

		// From WinUser.h
		public const int SPI_GETNONCLIENTMETRICS = 0x0029;

		/// <summary>
		/// marshals the Win32 NONCLIENTMETRICS structure, with the LOGFONT above as its fonts
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi)]
		public struct NONCLIENTMETRICS
		{
			public int		cbSize;
			public int		iBorderWidth;
			public int		iScrollWidth;
			public int		iScrollHeight;
			public int		iCaptionWidth;
			public int		iCaptionHeight;
			public LOGFONT	lfCaptionFont;
			public int		iSmCaptionWidth;
			public int		iSmCaptionHeight;
			public LOGFONT	lfSmCaptionFont;
			public int		iMenuWidth;
			public int		iMenuHeight;
			public LOGFONT	lfMenuFont;
			public LOGFONT	lfStatusFont;
			public LOGFONT	lfMessageFont;
		}

		[DllImport("user32.dll", CharSet=CharSet.Ansi, SetLastError=true)]
		public static extern bool SystemParametersInfo(int uiAction, int uiParam, ref NONCLIENTMETRICS pvParam, int fWinIni);
	}
}
