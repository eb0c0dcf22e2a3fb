/*
 * First-use workspace that asks for consent to receive update info. The consent checkbox starts
 * out agreed. Yes records the choice in AppStatus, clears IsFirstUse and saves the status file. It
 * then activates HomeVM and starts its public-message update. No records that messages are
 * ignored, clears IsFirstUse, saves, and closes the host dialog. SetHostWindowHeight resizes the
 * host form for this view.
 */
using System;
using EVREDOR.COM.PL.Commands;
using EVREDOR.COM.PL.Services;
using System.Windows.Input;

namespace EVREDOR.COM.PL.ViewModels
{
    public class WelcomeVM : BaseWorkSpaceVM
    {
        #region Properties

        private bool _IsAgree;

        public bool IsAgree
        {
            get { return _IsAgree; }
            set
            {
                if (_IsAgree != value)
                {
                    _IsAgree = value;
                    Notify("IsAgree");
                }
            }
        }

        private string _Message;

        public string Message
        {
            get { return _Message; }
            set
            {
                if (_Message != value)
                {
                    _Message = value;
                    Notify("Message");
                }
            }
        }

        #endregion Properties

        public WelcomeVM ()
            : base("Welcome")
        {
            CommandsInitialization();
            Init();
        }

        private void Init()
        {
            
            // The defaults are set through the fields, so construction raises no change
            // notifications.
            _Message = "I agree to receive update info for LorriTo applications.";
            _IsAgree = true;
        }
        #region Commands

        private void CommandsInitialization()
        {
            _YesCmd = new RelayCommand(
                param => Yes(param),
                param => Yes_CanExecute()
            );

            _NoCmd = new RelayCommand(
                param => No(param),
                param => No_CanExecute()
            );
        }

        private ICommand _YesCmd;

        public ICommand YesCmd
        {
            set { _YesCmd = value; }
            get { return _YesCmd; }
        }

        public bool Yes_CanExecute()
        {
            return true;
        }

        void Yes(object o)
        {
            HostVM host = GetParent();
            // IsIgnoreFutureMsg ends up as the inverse of IsAgree, and IsFirstUse is cleared in
            // both branches.
            if (IsAgree)
            {
                EVREDOR.COM.PL.Services.AppDataSrv.Instance.AppStatus.IsIgnoreFutureMsg = false;
                EVREDOR.COM.PL.Services.AppDataSrv.Instance.AppStatus.IsFirstUse = false;
            }
            else
            {
                EVREDOR.COM.PL.Services.AppDataSrv.Instance.AppStatus.IsIgnoreFutureMsg = true;
                EVREDOR.COM.PL.Services.AppDataSrv.Instance.AppStatus.IsFirstUse = false;
            }            
            EVREDOR.COM.PL.Services.AppDataSrv.Instance.SaveData(EVREDOR.COM.PL.Services.AppDataSrv.Instance.AppStatus, "status.data");
            // SetActive returns the workspace that is active afterwards. Here that is the HomeVM,
            // created on first use with this host as Parent.
            var home = host.WSPM.SetActive<HomeVM>() as HomeVM;            
            // The returned task is not awaited, so Yes returns while the message update may still
            // be running.
            home.UpdatePublicMessagesAsync();
        }

        private ICommand _NoCmd;

        public ICommand NoCmd
        {
            set { _NoCmd = value; }
            get { return _NoCmd; }
        }

        public bool No_CanExecute()
        {
            return true;
        }

        void No(object o)
        {
            HostVM host = GetParent();
            EVREDOR.COM.PL.Services.AppDataSrv.Instance.AppStatus.IsIgnoreFutureMsg = true;
            EVREDOR.COM.PL.Services.AppDataSrv.Instance.AppStatus.IsFirstUse = false;
            EVREDOR.COM.PL.Services.AppDataSrv.Instance.SaveData(EVREDOR.COM.PL.Services.AppDataSrv.Instance.AppStatus, "status.data");
            // Closing the form triggers HostVM's FormClosing handler, which saves the status file
            // again along with the client data.
            host.DialogHostView.Close();
        }

        /// <summary>
        /// Set the height of DialogHostWindow for Welcome Windows View
        /// </summary>
        public void SetHostWindowHeight()
        {
            // Any failure, such as Parent not yet being set, is swallowed, so resizing is
            // best-effort.
            try
            {
                HostVM host = GetParent();
                System.Windows.Forms.Form window = host.DialogHostView;
                // Form sizes are in pixels, so the host window becomes 650 wide by 300 high.
                window.Height = 300;
                window.Width = 650;
            }
            catch (Exception)
            {
            }
        }
        #endregion Commands
    }
}
