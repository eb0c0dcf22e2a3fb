/*
 * Preferences workspace. Loaded copies two flags from AppDataSrv's AppStatus into bindable
 * properties. It inverts the ignore flag so the view shows a positive "do not ignore" option.
 * SaveAndClose writes the values back, inverting again, saves the status file, and then returns to
 * the previous workspace. Close returns without saving. Both rely on GetParent yielding the
 * HostVM.
 */
using System;
using EVREDOR.COM.PL.Commands;
using EVREDOR.COM.PL.Services;
using System.Windows.Input;
using EVREDOR.COM.PL.Views;

namespace EVREDOR.COM.PL.ViewModels
{
    public class PrefVM : BaseWorkSpaceVM
    {
        #region Properties

        private bool _DoNotIgnoreFutureMsgs;

        public bool DoNotIgnoreFutureMsgs
        {
            get { return _DoNotIgnoreFutureMsgs; }
            set
            {
                if (_DoNotIgnoreFutureMsgs != value)
                {
                    _DoNotIgnoreFutureMsgs = value;
                    Notify("DoNotIgnoreFutureMsgs");
                }
            }
        }

        private bool _IsCollectUsageData;

        public bool IsCollectUsageData
        {
            get { return _IsCollectUsageData; }
            set
            {
                if (_IsCollectUsageData != value)
                {
                    _IsCollectUsageData = value;
                    Notify("IsCollectUsageData");
                }
            }
        }
        #endregion Properties

        public PrefVM ()
            : base("Preferences")
        {
            CommandsInitialization();
        }

        /// <summary>
        /// This method will be called after PrefView had been Loaded.
        /// </summary>
        public void Loaded()
        {
            var host = GetParent();
            var status = AppDataSrv.Instance.AppStatus;
            // The stored flag is inverted for display: IsIgnoreFutureMsg true shows
            // DoNotIgnoreFutureMsgs false, and vice versa.
            DoNotIgnoreFutureMsgs = !status.IsIgnoreFutureMsg;
            IsCollectUsageData = status.IsCollectUsageData;
        }

        #region Commands

        private void CommandsInitialization()
        {
            _SaveAndCloseCmd = new RelayCommand(
                param => SaveAndClose(param),
                param => SaveAndClose_CanExecute()
            );

            _CloseCmd = new RelayCommand(
                param => Close(param),
                param => Close_CanExecute()
            );
        }

        private ICommand _SaveAndCloseCmd;

        public ICommand SaveAndCloseCmd
        {
            set { _SaveAndCloseCmd = value; }
            get { return _SaveAndCloseCmd; }
        }

        public bool SaveAndClose_CanExecute()
        {
            return true;
        }

        /// <summary>
        /// The save happens before the workspace switch, so the file is written even though the
        /// view is left right after.
        /// </summary>
        void SaveAndClose(object o)
        {
            Save();
            Close();
        }

        private ICommand _CloseCmd;

        public ICommand CloseCmd
        {
            set { _CloseCmd = value; }
            get { return _CloseCmd; }
        }

        public bool Close_CanExecute()
        {
            return true;
        }

        /// <summary>
        /// The command handler ignores its parameter and forwards to the parameterless Close below.
        /// </summary>
        private void Close(Object o)
        {
            Close();
        }

        #endregion Commands

        #region Methods

        void Close()
        {
            HostVM host = GetParent();
            // Moves back to whatever workspace was active before Preferences opened. Nothing is
            // saved here.
            host.WSPM.SetPrevWorkSpace();
        }

        void Save()
        {
            HostVM host = GetParent();
            var status = AppDataSrv.Instance.AppStatus;
            // This inverts the value back, undoing the display inversion done in Loaded, so the
            // stored meaning stays "ignore".
            status.IsIgnoreFutureMsg = !DoNotIgnoreFutureMsgs;
            status.IsCollectUsageData = IsCollectUsageData;
            // The file name has to match HostVM's status file constant, or the status would be
            // read and written in different places.
            AppDataSrv.Instance.SaveData(AppDataSrv.Instance.AppStatus, "status.data");
        }

        #endregion Methods
    }
}
