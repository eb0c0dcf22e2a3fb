/*
 * Attaches a WinForms NativeWindow to an existing native window handle and keeps both in private
 * fields.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace JALVORO.RVT
{
    public class RvtWindow
    {
        private readonly IntPtr _handle;

        private readonly NativeWindow _rvtNativeWindow;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RvtWindow(IntPtr handle)
        {
            // Initialize internal fields
            this._handle = handle;
            this._rvtNativeWindow = new NativeWindow();

            // Attach the NativeWindow to the handle
            this._rvtNativeWindow.AssignHandle(handle);
        }
    }
}
