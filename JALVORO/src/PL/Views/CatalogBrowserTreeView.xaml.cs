/*
 * Code-behind for a catalog browser view that only builds its XAML content. Through BaseView it
 * shares the one static MainVM.
 */
using System.Runtime.CompilerServices;
using JALVORO.PL.ModelViews;
using JALVORO.PL.UICustomControls;
using TCADPLLIB.PL.TreeView;

namespace JALVORO.PL.Views
{
    public partial class CatalogBrowserTreeView : BaseView
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CatalogBrowserTreeView()
        {
            InitializeComponent();
        }
    }
}
