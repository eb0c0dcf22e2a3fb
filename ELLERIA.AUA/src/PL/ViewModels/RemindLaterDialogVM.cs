/*
 * Backs a remind-later dialog. It holds the title and two message texts, two check boxes, a list
 * of interval strings with a selected int, and a Result that the dialog's commands set. CloseCmd
 * sets Result to UpdateNow when the update-now box is checked and to RemindLater otherwise;
 * SkipThisVersionCmd sets Skip. All three commands can always execute, and none of them uses its
 * argument.
 */
namespace ELLERIA.AUA.PL.ViewModels
{
    using System.Collections.ObjectModel;
    using System.Windows;
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;

    public class RemindLaterDialogVM : ViewModelBase
    {
        #region Fields
        
        private string _title;
        private string _message;
        private string _message2;
        
        private bool _isCheckedRemindLater;

        private bool _isCheckedUpdateNow;
        
        private ObservableCollection<string> _timesIntervalsColl;
        private int _timesIntervalSelected;

        /// <summary>
        /// Holds the default RemindLaterResult value until a command assigns it, so a dialog
        /// dismissed without a command leaves that default in place.
        /// </summary>
        private RemindLaterResult _result;

        #endregion

        #region Properties
        
        public string Title { get => _title; set => Set(ref _title, value); }
        public string Message { get => _message; set => Set(ref _message, value); }
        public string Message2 { get => _message2; set => Set(ref _message2, value); }
        
        public bool IsCheckedRemindLater { get => _isCheckedRemindLater; set => Set(ref _isCheckedRemindLater, value); }
        public bool IsCheckedUpdateNow { get => _isCheckedUpdateNow; set => Set(ref _isCheckedUpdateNow, value); }
        public ObservableCollection<string> TimesIntervalsColl { get => _timesIntervalsColl; set => Set(ref _timesIntervalsColl, value); }
        public int TimesIntervalSelected { get => _timesIntervalSelected; set => Set(ref _timesIntervalSelected, value); }
        public RemindLaterResult Result { get => _result; set => Set(ref _result, value); }

        #endregion

        #region Constructors

        public RemindLaterDialogVM()
        {
            InitCommands();
        }
        #endregion

        #region Commands

        public RelayCommand<object> CloseCmd { get; private set; }
        public RelayCommand<object> SkipThisVersionCmd { get; private set; }
        public RelayCommand<object> CancelDialogCmd { get; private set; }

        /// <summary>
        /// The argument is passed through to the handlers, which ignore it. Every CanExecute
        /// delegate returns true, so the bound controls are never disabled.
        /// </summary>
        private void InitCommands()
        {
            CloseCmd = new RelayCommand<object>(arg => Close(arg), arg => CanClose());
            SkipThisVersionCmd = new RelayCommand<object>(arg => SkipThisVersion(arg), arg => CanSkipThisVersion());
            CancelDialogCmd = new RelayCommand<object>(arg => CancelDialog(arg), arg => CanCancelDialog());
        }

       private void CancelDialog(object arg)
        {
        }

        private bool CanCancelDialog()
        {
            return true;
        }
        
        /// <summary>
        /// RemindLater is written first and replaced when IsCheckedUpdateNow is set, and
        /// IsCheckedRemindLater is never consulted. With both boxes checked the result is
        /// UpdateNow; with neither checked it is RemindLater.
        /// </summary>
        private void Close(object arg)
        {
            Result = RemindLaterResult.RemindLater;

            if (IsCheckedUpdateNow)
            {
                Result = RemindLaterResult.UpdateNow;
            }
        }

        private bool CanClose()
        {
            return true;
        }

        /// <summary>
        /// Sets Skip whatever the check boxes hold.
        /// </summary>
        private void SkipThisVersion(object arg)
        {
            Result = RemindLaterResult.Skip;
        }

        private bool CanSkipThisVersion()
        {
            return true;
        }
        #endregion
    }
}
