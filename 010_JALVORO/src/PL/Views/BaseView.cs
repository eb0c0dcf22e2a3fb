using System.Windows.Controls;
using JALVORO.PL.ViewModels;

namespace JALVORO.PL.Views
{
    /// <summary>
    /// Common root for all add-in views so hosts can treat them as one type.
    /// </summary>
    public class BaseView : UserControl
    {
        private static readonly MainVM _mainVM = new MainVM();

        /// <summary>
        /// The main panel's view model, one for all the views.
        /// </summary>
        protected MainVM context => _mainVM;
    }
}
