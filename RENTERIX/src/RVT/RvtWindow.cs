/*
 * Holds a Revit window handle and a WinForms NativeWindow for it.
 */
using System;
using System.Windows.Forms;

namespace RENTERIX.RVT
{
    public class RvtWindow
    {
        readonly IntPtr _intPtr;
        readonly NativeWindow _rvtNativeWindow;

        public RvtWindow(IntPtr intPtr)
        {

        }
    }
}
