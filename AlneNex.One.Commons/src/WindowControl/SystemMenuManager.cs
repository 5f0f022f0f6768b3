/*
 * Opens the native system menu of a WPF window at a given point and, if the user picks an item,
 * posts that command back to the window as WM_SYSCOMMAND.
 */
using Application;
using System;
using System.Windows;
using System.Windows.Interop;

namespace AlneNex.One.Commons.WindowControl
{
    public static class SystemMenuManager {
		#region System Menu Manager
		/// <summary>
		/// Shows the system menu manager for the specified window at the specified location.
		/// Reference: https://learn.microsoft.com/en-us/windows/win32/menurc/wm-syscommand,
		/// https://learn.microsoft.com/en-us/windows/win32/api/winuser/nf-winuser-trackpopupmenu
		/// </summary>
		/// <param name="targetWindow">The window for which to show the system menu.</param>
		/// <param name="menuLocation">The location at which to display the system menu.</param>
		/// <exception cref="ArgumentNullException">Thrown if the <paramref name="targetWindow"/> is <c>null</c>.</exception>
		public static void ShowMenu(Window targetWindow, Point menuLocation) {
			if (targetWindow == null)
				throw new ArgumentNullException(nameof(targetWindow));

			//Convert double to integer
			int x, y;
			// Convert.ToInt32 rounds to the nearest integer with ties to even, so 10.5 gives 10
			// and 11.5 gives 12; a coordinate outside the int range sends the menu to 0, 0.
			// TrackPopupMenuEx reads these as screen coordinates.
			try {
				x = Convert.ToInt32(menuLocation.X);
				y = Convert.ToInt32(menuLocation.Y);
			}
			catch (OverflowException) {
				x = 0;
				y = 0;
			}

			const uint WM_SYSCOMMAND = 0x0112;
			const uint TPM_LEFTALIGN = 0x0000;
			const uint TPM_RETURNCMD = 0x0100;

			// The handle is IntPtr.Zero until the window's native window exists, so call this only
			// on a window that has been shown.
			IntPtr hwnd = new WindowInteropHelper(targetWindow).Handle;
			// With TPM_RETURNCMD, the call returns the chosen command id instead of sending it
			// itself; zero means the menu was dismissed or failed, and then nothing is posted.
			int cmd = NativeMenuMethods.TrackPopupMenuEx(NativeMenuMethods.GetSystemMenu(hwnd, false), TPM_LEFTALIGN | TPM_RETURNCMD, x, y, hwnd, IntPtr.Zero);
			if (cmd == 0) {
				return;
			}

			// Posting queues the command with its id as wParam, so the window carries it out
			// through its own message loop after this method returns.
			_ = NativeMenuMethods.PostMessage(hwnd, WM_SYSCOMMAND, new IntPtr(cmd), IntPtr.Zero);
		}
		#endregion System Menu Manager
	}
}
