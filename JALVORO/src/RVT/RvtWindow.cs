using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace JALVORO.RVT
{
    /// <summary>
    /// Wraps a native handle in a Windows Forms NativeWindow so it can serve as an owner window.
    /// </summary>
    public class RvtWindow
    {
        private readonly IntPtr _intPtr;

        private readonly NativeWindow _rvtNativeWindow;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RvtWindow(IntPtr intPtr)
        {
            // Initialize internal fields
            this._intPtr = intPtr;
            // AssignHandle attaches to an existing window without creating one; the handle stays
            // owned by its creator.
            this._rvtNativeWindow = new NativeWindow();

            // Assign the handle of the NativeWindow to intPtr
            this._rvtNativeWindow.AssignHandle(intPtr);
        }
    }
}
