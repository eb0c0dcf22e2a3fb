using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;

namespace TCADCATCOM
{
    /// <summary>Finds windows of the host program (Revit) by their titles.</summary>
    public static class WindowHelper
    {
        private delegate bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam);

        [DllImport("user32.dll")]
        private static extern bool EnumChildWindows(IntPtr hWndParent, EnumWindowsProc lpEnumFunc, IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount);

        /// <summary>
        /// The handle of the first window inside the host's main window that has the title, or zero.
        /// </summary>
        public static IntPtr FindInRevitMainWindow(string title)
        {
            IntPtr found = IntPtr.Zero;
            EnumChildWindows(Process.GetCurrentProcess().MainWindowHandle, (hWnd, lParam) =>
            {
                StringBuilder text = new StringBuilder(256);
                GetWindowText(hWnd, text, text.Capacity);
                if (text.ToString() != title)
                {
                    return true;
                }
                found = hWnd;
                return false;
            }, IntPtr.Zero);
            return found;
        }
    }
}
