/*
 * View model for a message window. It holds the message model, the HTML to display, a window
 * title, two option flags and the hosting Form. Its close command is enabled only once a
 * DialogHostView has been assigned, and it closes that form. Navigating handles a navigation
 * event. When IsUseDefaultBrowserToNavigate is on, it stops navigation inside the window and hands
 * http, https and mailto links to the operating system shell.
 */
using System;
using EVREDOR.COM.PL.Commands;
using EVREDOR.COM.PL.Models;
using EVREDOR.COM.PL.Services;
using System.Windows.Input;
using Newtonsoft.Json;
using System.Windows;
using AutoMapper;
using System.Windows.Forms;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace EVREDOR.COM.PL.ViewModels
{
    /// <summary>
    /// ViewModel for MessageToUsersWindow control
    /// </summary>
    public class MessageToUserWindowVM : BaseVM
    {
        #region Properties

        private MessageToUserM _MessageObj;

        public MessageToUserM MessageObj
        {
            get { return _MessageObj; }
            set
            {
                if (_MessageObj != value)
                {
                    _MessageObj = value;
                    Notify("MessageObj");
                }
            }
        }

        private bool _IsDoNotShowAgain;

        public bool IsDoNotShowAgain
        {
            get { return _IsDoNotShowAgain; }
            set
            {
                if (_IsDoNotShowAgain != value)
                {
                    _IsDoNotShowAgain = value;
                    Notify("IsDoNotShowAgain");
                }
            }
        }

        private bool _IsUseDefaultBrowserToNavigate;

        public bool IsUseDefaultBrowserToNavigate
        {
            get { return _IsUseDefaultBrowserToNavigate; }
            set
            {
                if (_IsUseDefaultBrowserToNavigate != value)
                {
                    _IsUseDefaultBrowserToNavigate = value;
                    Notify("IsUseDefaultBrowserToNavigate");
                }
            }
        }

        private string _WindowTitle;

        /// <summary>
        /// Title of the window when it is opened in a modal or non-modal dialog window.
        /// </summary>
        public string WindowTitle
        {
            get { return _WindowTitle; }
            set
            {
                if (_WindowTitle != value)
                {
                    _WindowTitle = value;
                    Notify("WindowTitle");
                }
            }
        }

        private string _DisplayHTML;

        public string DisplayHTML
        {
            get { return _DisplayHTML; }
            set
            {
                if (_DisplayHTML != value)
                {
                    _DisplayHTML = value;
                    Notify("DisplayHTML");
                }
            }
        }

        /// <summary>
        /// Whoever opens the window has to assign this; until then CloseViewCmd reports that it
        /// cannot execute.
        /// </summary>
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

        #endregion Properties

        #region Constructor

        public MessageToUserWindowVM()
        {
            CommandsInitialization();
        }

        #endregion Constructor

        #region Commands

        private void CommandsInitialization()
        {
            _CloseViewCmd = new RelayCommand(
                param => CloseView(param),
                param => CloseView_CanExecute()
            );
        }

        private ICommand _CloseViewCmd;

        public ICommand CloseViewCmd
        {
            set { _CloseViewCmd = value; }
            get { return _CloseViewCmd; }
        }

        /// <summary>
        /// Enabled only while a host form is set, which keeps CloseView from calling Close on null.
        /// </summary>
        public bool CloseView_CanExecute()
        {
            if (DialogHostView != null)
                return true;
            else
                return false;  
        }

        private void CloseView(Object o)
        {
            DialogHostView.Close();
        }

        #endregion Commands
        #region Methods

        /// <summary>
        /// With the flag off, or when the event carries no Uri, the handler leaves e.Cancel
        /// unchanged, so navigation happens inside the control.
        /// </summary>
        public void Navigating(object sender, NavigatingCancelEventArgs e)
        {
            if (IsUseDefaultBrowserToNavigate && e.Uri != null)
            {
                // Cancelling happens before the scheme check, so a link with another scheme is
                // blocked rather than loaded in the window. For example, a file: URI is cancelled
                // and nothing is opened.
                e.Cancel = true;
                if (!IsBrowserUri(e.Uri))
                    return;
                // The absolute URI is passed as the process FileName, so the shell picks the
                // registered handler, such as the default browser for https or the mail client for
                // mailto.
                System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo { FileName = e.Uri.AbsoluteUri };
                System.Diagnostics.Process.Start(psi);
            }
        }

        private static bool IsBrowserUri(Uri uri)
        {
            // IsAbsoluteUri is tested first because reading Scheme on a relative Uri throws
            // InvalidOperationException, and the short-circuit && prevents that read.
            return uri.IsAbsoluteUri
                && (uri.Scheme == Uri.UriSchemeHttp
                    || uri.Scheme == Uri.UriSchemeHttps
                    || uri.Scheme == Uri.UriSchemeMailto);
        }

        #endregion Methods
    }
}
