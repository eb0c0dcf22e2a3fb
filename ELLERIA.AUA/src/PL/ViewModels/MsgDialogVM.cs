using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;


namespace ELLERIA.AUA.PL.ViewModels
{
    public class MsgDialogVM : ViewModelBase
    {
        // this class is instructing How Dialog Window will Behave...
        // its also act as a ViewModel for MsgDialog.xaml

        #region Binding Props....

        private string _title;
        // C# 7.0 way of using property getters and setters.
        public string Title
        {
            get => _title;
            set => _title = value;
        }
        /// <summary>
        /// Like Title, this setter raises no change notice; set it before the view binds.
        /// </summary>
        private string _message;
        public string Message
        {
            get => _message;
            set => _message = value;
        }

        #endregion

        public MsgDialogVM()
        {
            this.InitCommands();
        }

        #region Commands

        public RelayCommand<object> CloseCmd { get; private set; }

        /// <summary>
        /// Runs in the constructor; CanClose always returns true, so CloseCmd is never disabled.
        /// </summary>
        void InitCommands() {
            CloseCmd = new RelayCommand<object>(arg => this.Close(arg), arg => this.CanClose());
        }

        void Close(object arg) {
        }
        bool CanClose() {
            return true;
        }

        #endregion

    }
}
