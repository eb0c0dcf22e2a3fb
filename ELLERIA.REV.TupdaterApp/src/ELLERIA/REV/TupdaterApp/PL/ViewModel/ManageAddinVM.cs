/*
 * View model that closes its host window through a bindable command. The constructor stores the
 * HostForm and builds CloseDialogCmd; executing the command calls Close on that form, and its
 * can-execute check always returns true, so bound controls stay enabled.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System.Windows;
using ELLERIA.REV.TupdaterApp.PL.View;
using ELLERIA.REV.TupdaterApp.Services;

namespace ELLERIA.REV.TupdaterApp.PL.ViewModel
{
    public class ManageAddinVM:ViewModelBase
    {
        private HostForm _hostForm;
        private readonly IRvtDataService _rvtDataSrv;

        public RelayCommand CloseDialogCmd { get; private set; }
        private string _consoleStr;

        public string ConsoleStr
        {
            get { return _consoleStr; }
            set { _consoleStr = value; }
        }

        public ManageAddinVM(HostForm hostForm)
        {
            _hostForm = hostForm;
            InitCommands();
        }
        private void InitCommands()
        {
            CloseDialogCmd = new RelayCommand( CloseDialog, CanCloseDialog);
        }
        
        private void CloseDialog()
        {
           // A null hostForm passed to the constructor is not caught there and throws here, when
           // the command runs.
           _hostForm.Close();
        }

        private bool CanCloseDialog()
        {
            return true;
        }
    }
}
