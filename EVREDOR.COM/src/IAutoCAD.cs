/*
 * Lets callers give a WinForms dialog to a host for modeless display.
 */
using System.Windows.Forms;

namespace EVREDOR.COM
{
    public interface IAutoCAD
    {
        void ShowModelessDialog(Form hostDialogWindow);
    }
}
