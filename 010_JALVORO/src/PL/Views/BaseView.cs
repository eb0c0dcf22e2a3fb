using System.Windows.Controls;

namespace JALVORO.PL.Views
{
    /// <summary>
    /// Common root for all add-in views so hosts can treat them as one type.
    /// </summary>
    public class BaseView : UserControl
    { }
}
