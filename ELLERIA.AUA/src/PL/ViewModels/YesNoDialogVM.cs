/*
 * View model for a yes/no dialog. It holds the Title and Message shown in the dialog and two
 * commands the buttons bind to. The constructor builds both commands. The properties raise no
 * PropertyChanged, so values set after binding do not reach the view.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;


namespace ELLERIA.AUA.PL.ViewModels
{
    public class YesNoDialogVM : ViewModelBase
    {
        #region Binding Props....

        private string _title;
        // C# 7.0 way of using property getters and setters.
        public string Title
        {
            get => _title;
            set => _title = value;
        }
        private string _message;
        public string Message
        {
            get => _message;
            set => _message = value;
        }

        #endregion

        public YesNoDialogVM()
        {
            this.InitCommands();
        }

        #region Commands

        public RelayCommand<object> YesCmd { get; private set; }
        public RelayCommand<object> NoCmd { get; private set; }

        void InitCommands() {
            // Each command wraps its handler and a CanExecute check that returns true, so neither
            // button is ever disabled. The bound parameter reaches CloseYes or CloseNo unchanged.
            YesCmd = new RelayCommand<object>(arg => this.CloseYes(arg), arg => this.CanCloseYes());
            NoCmd = new RelayCommand<object>(arg => this.CloseNo(arg), arg => this.CanCloseNo());
        }

        void CloseYes(object arg) {
        }
        bool CanCloseYes() {
            return true;
        }


        void CloseNo(object arg) {
        }
        bool CanCloseNo() {
            return true;
        }

        #endregion

    }
}
