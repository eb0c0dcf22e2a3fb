/*
 * View bound to the shared context that accepts and closes on Escape and raises its tree's
 * selection changes again from itself.
 */
namespace RENTERIX.PL.Views
{
    using System.Windows;

    using JALVORO.PL.Views;

    public partial class CatalogBrowserTreeView : BaseView
    {
        public CatalogBrowserTreeView()
        {
            InitializeComponent();

            DataContext = context;

            KeyDown += delegate (object sender, System.Windows.Input.KeyEventArgs e)
            {
                switch (e.Key)
                {
                    case System.Windows.Input.Key.Escape:
                        AcceptAndClose(e);
                        break;
                }
            };
        }

        private void Tree_SelectionChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // The old and new values go into a new args object with the same routed event, and
            // raising it from the view lets handlers above the view receive it.
            RoutedPropertyChangedEventArgs<object?> _event = new RoutedPropertyChangedEventArgs<object?>(
                e.OldValue, e.NewValue, e.RoutedEvent)
            {
                RoutedEvent = e.RoutedEvent,
            };
            RaiseEvent(_event);
        }
    }
}
