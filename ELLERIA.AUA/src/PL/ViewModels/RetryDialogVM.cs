/*
 * View model for a retry dialog. It exposes Title and Message text plus YesCmd and NoCmd, which
 * the constructor creates. Title and Message are plain fields that raise no change notification,
 * so they must be set before the view binds to them.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

namespace ELLERIA.AUA.PL.ViewModels
{
    public class RetryDialogVM : ViewModelBase
    {
        #region Binding Props....

        private string _title;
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

        public RetryDialogVM()
        {
            this.InitCommands();
        }

        #region Commands

        public RelayCommand<object> YesCmd { get; private set; }
        public RelayCommand<object> NoCmd { get; private set; }

        void InitCommands() {
            // Both CanExecute checks return true, so both buttons stay enabled. The command
            // parameter is passed on to the handler.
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
