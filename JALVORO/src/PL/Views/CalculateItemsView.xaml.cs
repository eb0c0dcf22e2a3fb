/*
 * Code-behind for a view holding data grids. It builds the XAML content. As a grid auto-generates
 * each column, it gives that column centered header and cell styles and a fixed width.
 * Double-clicking any of its grids opens a message box.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using JALVORO.PL.ModelViews;
using JALVORO.PL.UICustomControls;
using JALVORO.UL;

namespace JALVORO.PL.Views
{
    public partial class CalculateItemsView : BaseView
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CalculateItemsView()
        {
            InitializeComponent();
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void dtaGrdReut_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {

            Style headerStyle = new Style(typeof(DataGridColumnHeader));
            headerStyle.Setters.Add(new Setter(Control.HorizontalContentAlignmentProperty, HorizontalAlignment.Center));
            headerStyle.Setters.Add(new Setter(Control.VerticalContentAlignmentProperty, VerticalAlignment.Center));
            e.Column.HeaderStyle = headerStyle;

            Style cellStyle = new Style(typeof(DataGridCell));
            // Unlike the header style, which aligns the header's content, this sets the alignment
            // of the cell element itself.
            cellStyle.Setters.Add(new Setter(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Center));
            cellStyle.Setters.Add(new Setter(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center));
            e.Column.CellStyle = cellStyle;

            e.Column.Width = new DataGridLength(70);

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void dtaGrdReut_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            MessageBox.Show("AAAA");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void dtaGrdResult_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            MessageBox.Show("AAAA");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void dtaGrd_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            MessageBox.Show("AAAA");
        }
    }
}
