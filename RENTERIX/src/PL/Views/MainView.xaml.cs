/*
 * On each load, binds to the shared context and sets the info button according to the view
 * WorkPanel shows. With the description view the button is disabled and nothing else changes. With
 * any other view the button is enabled, after context.InfoChoice is set to the inner content of
 * the parameter-mapping, selected-items or calculation view when one of those is shown.
 */
namespace RENTERIX.PL.Views
{
    using System.Windows;
    using System.Windows.Controls;

    using JALVORO.PL.Views;

    using RENTERIX.PL.ViewModels;

    public partial class MainView : BaseView
    {
        public MainView()
        {
            InitializeComponent();

            This.Loaded += BaseView_Loaded;
        }

        private void BaseView_Loaded(object sender, RoutedEventArgs e)
        {
            DataContext = context;

            if (WorkPanel.Content is MainDescriptionView)
            {
                // ToolButton may find no button, so both lookups check for null before changing
                // IsEnabled.
                var InfoButton = CTMHeper.ControlsUIElementPicker.ToolButton(this, RENTERIX.PL.Properties.AppResource.RU_InfoButton1, "Ru");
                if (InfoButton is not null)
                {
                    InfoButton.IsEnabled = false;
                }

                return;
            }

            if (WorkPanel.Content is RvtParametersMaping rmp)
            {
                context.InfoChoice = rmp.ThisParamsMap.Content;
            }
            else if (WorkPanel.Content is SelectedCatalogItemsView sc)
            {
                context.InfoChoice = sc.This.Content;
            }
            else if (WorkPanel.Content is CalculateItemsView cv)
            {
                context.InfoChoice = cv.ThisCalc.Content;
            }

            var InfoButton1 = CTMHeper.ControlsUIElementPicker.ToolButton(this, RENTERIX.PL.Properties.AppResource.RU_InfoButton1, "Ru");
            if (InfoButton1 is not null)
            {
                InfoButton1.IsEnabled = true;
            }
        }
    }
}
