/*
 * Top-level view model for the dialog host. It places the HostView inside the WinForms dialog's
 * Host1 element and subscribes to the form's lifecycle events. It also creates the
 * WorkSpaceManager that switches workspaces for this host. When the form is closing, the status
 * and client data held by AppDataSrv are written to their files. The Preferences command activates
 * the PrefVM workspace through WSPM. Client actions are sent through Msg2UserSrv inside
 * AsyncHelpers.RunSync, and any exception is discarded.
 */
using System;
using EVREDOR.COM.PL.Commands;
using EVREDOR.COM.PL.Services;
using EVREDOR.COM.PL.Views;
using System.Windows.Forms;
using Newtonsoft.Json;
using System.Windows.Input;
using System.Windows;
using AutoMapper;

namespace EVREDOR.COM.PL.ViewModels
{
    public class HostVM : BaseVM
    {
        private const string APP_SETTINGS_FILE_NAME = "client.data";
        private const string APP_CLIENT_FILE_NAME = "info.data";
        /// <summary>
        /// PrefVM and WelcomeVM save the status with the literal "status.data", so renaming this
        /// constant has to be matched there or the status ends up in two different files.
        /// </summary>
        private const string APP_STATUS_FILE_NAME = "status.data";
        private const string APP_VERSION_FILE_NAME = "version.data";

        #region Properties

        private bool _MenuVisibility = false;

        public bool MenuVisibility
        {
            get { return _MenuVisibility; }
            set
            {
                if (_MenuVisibility != value)
                {
                    _MenuVisibility = value;
                    Notify("MenuVisibility");
                }
            }
        }

        private HostView _AppHostView;

        public HostView AppHostView
        {
            get { return _AppHostView; }
            set
            {
                if (_AppHostView != value)
                {
                    _AppHostView = value;
                    Notify("AppHostView");
                }
            }
        }

        private AppDataSrv _AppData;

        public AppDataSrv AppData
        {
            get { return _AppData; }
            set
            {
                if (_AppData != value)
                {
                    _AppData = value;
                    Notify("AppData");
                }
            }
        }

        private WorkSpaceManager _WSPM;

        public WorkSpaceManager WSPM
        {
            get { return _WSPM; }
            set
            {
                if (_WSPM != value)
                {
                    _WSPM = value;
                    Notify("WSPM");
                }
            }
        }

        private Form _DialogHostView;

        public Form DialogHostView
        {
            get { return _DialogHostView; }
            set
            {
                if (_DialogHostView != value)
                {
                    _DialogHostView = value;
                    Notify("DialogHostView");
                }
            }
        }

        private IAutoCAD _HostApplication;

        public IAutoCAD HostApplication
        {
            get { return _HostApplication; }
            set
            {
                if (_HostApplication != value)
                {
                    _HostApplication = value;
                    Notify("HostApplication");
                }
            }
        }

        public IMsg2UserSrv Msg2UserService
        {
            get { return Msg2UserSrv.Instance; }
        }

        #endregion Properties

        /// <summary>
        /// The view is attached as Host1's child before anything else, so the WPF content exists
        /// inside the form. FormClosing is hooked before the manager is built, so the data is saved
        /// however the form is later closed.
        /// </summary>
        public HostVM (WinFormDialogHost winFormDialogHost, HostView hostView)
        {
            _AppHostView = hostView;
            winFormDialogHost.Host1.Child = _AppHostView;
            _DialogHostView = winFormDialogHost;
            DialogHostView.FormClosing += WinFormDialogHost_FormClosing;

            CommandsInitialization();
            // AppData is assigned through its property and raises a notification, while the other
            // members are set through fields.
            AppData = EVREDOR.COM.PL.Services.AppDataSrv.Instance;
            
            // The manager is given this instance, and every workspace it creates gets this host as
            // Parent, which is what their GetParent calls depend on.
            _WSPM = new WorkSpaceManager(this);

            DialogHostView.Shown += DialogHostView_Shown;
            DialogHostView.Load += DialogHostView_Load;
            DialogHostView.Activated += DialogHostView_Activated;
            DialogHostView.FormClosed += DialogHostView_FormClosed;
        }

        /// <summary>
        /// Runs on every close of the dialog, including closes from WelcomeVM.No and CloseView, and
        /// it saves before the form goes away.
        /// </summary>
        public void WinFormDialogHost_FormClosing(object sender, FormClosingEventArgs e)
        {
            WinFormDialogHost host = sender as WinFormDialogHost;
            var child = host.Host1.Child as FrameworkElement;
            HostVM ctx = child.DataContext as HostVM;

            // Status is written first, then client info, both from the single AppDataSrv instance,
            // so unsaved edits made there by any workspace are persisted too.
            EVREDOR.COM.PL.Services.AppDataSrv.Instance.SaveData(EVREDOR.COM.PL.Services.AppDataSrv.Instance.AppStatus, APP_STATUS_FILE_NAME);
            EVREDOR.COM.PL.Services.AppDataSrv.Instance.SaveData(EVREDOR.COM.PL.Services.AppDataSrv.Instance.AppClient, APP_CLIENT_FILE_NAME);
        }

        private void DialogHostView_Shown(object sender, EventArgs e)
        {
        }

        private void DialogHostView_Load(object sender, EventArgs e)
        {
        }

        private void DialogHostView_Activated(object sender, EventArgs e)
        {
        }

        private void DialogHostView_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        #region Commands

        private void CommandsInitialization()
        {
            // The RelayCommand pairs the action with a CanExecute check, and the check here is
            // always true, so Preferences can always be invoked.
            _PreferencesCmd = new RelayCommand(
                param => Preferences(param),
                param => Preferences_CanExecute()
            );
        }

        private ICommand _PreferencesCmd;

        public ICommand PreferencesCmd
        {
            set { _PreferencesCmd = value; }
            get { return _PreferencesCmd; }
        }

        public bool Preferences_CanExecute()
        {
            return true;
        }

        void Preferences(object o)
        {
            // On the first call this creates the PrefVM and adds it to the manager's collection;
            // later calls reuse that same instance.
            WSPM.SetActive<EVREDOR.COM.PL.ViewModels.PrefVM>();
        }

        private void CloseView()
        {
            // Closing the form raises FormClosing, so the status and client files are saved
            // through the handler above.
            DialogHostView.Close();
        }

        #endregion Commands

        #region Error Report

        public void CreateClientAction(string clientUid, string name)
        {
            try
            {
                // The call is wrapped in RunSync, and any exception it throws is discarded, so a
                // failed report never reaches the caller.
                EVREDOR.COM.Utils.AsyncHelpers.RunSync(() => EVREDOR.COM.PL.Services.Msg2UserSrv.Instance.CreateClientAction(clientUid, name));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Same as the overload above, but it takes the client model instead of its uid.
        /// </summary>
        public void CreateClientAction(EVREDOR.COM.PL.Models.AppClientM client, string name)
        {
            try
            {
                EVREDOR.COM.Utils.AsyncHelpers.RunSync(() => EVREDOR.COM.PL.Services.Msg2UserSrv.Instance.CreateClientAction(client, name));
            }
            catch (Exception)
            {
            }
        }

        #endregion Error Report
    }
}
