/*
 * Hides a window's minimize and maximize buttons by clearing their bits in its Win32 style through
 * user32.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace ELLERIA.MT.WpfFramework.Controls
{
    public static class WindowExtensions
    {
        private const int GWL_STYLE = -16;

        private const int WS_MAXIMIZEBOX = 65536;

        private const int WS_MINIMIZEBOX = 131072;

        [DllImport("user32.dll", EntryPoint = "GetWindowLong")]
        private static extern int GetWindowLong(nint hwnd, int index);

        [DllImport("user32.dll", EntryPoint = "SetWindowLong")]
        private static extern int SetWindowLong(nint hwnd, int index, int value);

        public static void HideMinimizeAndMaximizeButtons(this Window window)
        {
            // Handle is zero until the window's HWND exists, so calling earlier has no effect.
            nint hwnd = new WindowInteropHelper(window).Handle;
            int style = GetWindowLong(hwnd, GWL_STYLE);
            // Masking the style that was just read keeps every other style bit unchanged.
            SetWindowLong(hwnd, GWL_STYLE, style & ~WS_MAXIMIZEBOX & ~WS_MINIMIZEBOX);
        }
    }
}
