/*
 * Loads the public messages for the user, optionally filters them through the shared app status
 * ignore list, and exposes them as a bindable collection. Clicking a message's link starts it
 * through the shell, but only for http or https addresses, and then records a view through the
 * message service. The service calls are asynchronous but run synchronously here, so the calling
 * thread blocks until they finish. Closing and window sizing both go through the parent host's
 * dialog form.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;


using System.Linq;
using System.Collections.ObjectModel;
using EVREDOR.COM.PL.Models;
using EVREDOR.COM.Utils;
using EVREDOR.COM.PL.Commands;
using EVREDOR.COM.PL.Services;
using System.Windows.Forms;

namespace EVREDOR.COM.PL.ViewModels
{
    public class AllPublicMessVM : BaseWorkSpaceVM
    {

        #region  Variable

        private ICommand _LinkClickCmd;
        private ICommand _CloseCmd;
        #endregion

        #region  Property

        /// <summary>
        /// The setter raises change notification only when the reference changes, so
        /// UpdatePublicMessages always assigns a new collection to refresh bindings.
        /// </summary>
        public ObservableCollection<MessageToUserM> MessagesColl { get { return _MessagesColl; } set { if (_MessagesColl != value) { _MessagesColl = value; Notify("MessagesColl"); } } }
        private ObservableCollection<MessageToUserM> _MessagesColl = new ObservableCollection<EVREDOR.COM.PL.Models.MessageToUserM>();
        #endregion




        #region Constructors

        public AllPublicMessVM() : base("All Messages")
        {
            CommandsInitialization();
        }




        #endregion






        #region Commands

        private void CommandsInitialization()
        {
            // CanExecute always returns true for both commands, so they are never disabled.
            _LinkClickCmd = new RelayCommand(LinkClick, param => this.LinkClick_CanExecute());

            _CloseCmd = new RelayCommand(Close, param => this.Close_CanExecute());
        }


        #region LinkClickCmd

        public ICommand LinkClickCmd
        {
            get { return _LinkClickCmd; }
            set { _LinkClickCmd = value; }
        }

        public bool LinkClick_CanExecute()
        {
            return true;
        }

        /// <summary>
        /// The command parameter must be the clicked message; any other value is ignored. Any
        /// exception from starting the link or recording the view is swallowed. The view is
        /// recorded only after Process.Start returns without throwing.
        /// </summary>
        private void LinkClick(object o)
        {
            MessageToUserM msg = o as MessageToUserM;
            if (msg == null) return;
            try
            {
                Uri linkUri;
                if (!TryGetWebUri(msg.LinkUri, out linkUri)) return;

                // Odpalenie linku
                System.Diagnostics.ProcessStartInfo si = new System.Diagnostics.ProcessStartInfo()
                {
                    FileName = linkUri.AbsoluteUri
                };
                System.Diagnostics.Process.Start(si);
                UpdateMessageViews(msg);
            }
            catch (Exception )
            {
            }
        }

        /// <summary>
        /// The link is trimmed and must parse as an absolute URI. A trimmed absolute https address
        /// passes, while a relative path or a file-scheme address returns false, so nothing is
        /// started.
        /// </summary>
        private static bool TryGetWebUri(string link, out Uri uri)
        {
            uri = null;
            if (string.IsNullOrWhiteSpace(link)) return false;
            if (!Uri.TryCreate(link.Trim(), UriKind.Absolute, out uri)) return false;
            return uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps;
        }

        #endregion

        #region CloseCmd
        public ICommand CloseCmd
        {
            get { return _CloseCmd; }
            set { _CloseCmd = value; }
        }

        public bool Close_CanExecute()
        {
            return true;
        }

        private void Close(object o)
        {
            // Exceptions here are not caught, unlike in the link and sizing methods.
            HostVM hvm = GetParent();
            hvm.DialogHostView.Close();

        }

        #endregion

        #endregion


        #region  Method     

        
        
        public bool UpdateMessageViews(EVREDOR.COM.PL.Models.MessageToUserM message)
        {
            // Blocks until the service returns, and passes its result straight through.
            bool result = Utils.AsyncHelpers.RunSync<bool>(() => Msg2UserSrv.Instance.UpdateMessageViews(message.Id));
            return result;
        }

        public void UpdatePublicMessages(bool noFilter = false)
        {
            List<MessageToUserM> temp = Utils.AsyncHelpers.RunSync<List<MessageToUserM>>(() => Msg2UserSrv.Instance.GetPublicMessagesAsync());

            // With noFilter every fetched message is shown; otherwise the ignore list is applied
            // first.
            if (noFilter)
                MessagesColl = new ObservableCollection<EVREDOR.COM.PL.Models.MessageToUserM>(temp);
            else
                MessagesColl = new ObservableCollection<EVREDOR.COM.PL.Models.MessageToUserM>(FilterMessagesByAppSettings(temp));
        }
        private List<MessageToUserM> FilterMessagesByAppSettings(List<MessageToUserM> messages)
        {
            
            List<MessageToUserM> results = new List<MessageToUserM>();
            HostVM hvm = GetParent();
            

            //Usunąć  tele wiadomości, które były oglądane     
            results = AppDataSrv.Instance.AppStatus.FilterByIgnoreList(messages);
            // The status is saved to status.data on every filtering pass, even when no message was
            // removed.
            AppDataSrv.Instance.SaveData<AppStatusM>(AppDataSrv.Instance.AppStatus, "status.data");
            return results;
        }

        public bool IsHasPublicMessagesToShow()
        {
            // True once at least one message is loaded, for example after UpdatePublicMessages.
            if (MessagesColl.Count() > 0) return true; else return false;
        }

        public void SetHostWindowHeight()
        {
            
            // Sets the host dialog to 650 by 600; any failure, such as a missing host, leaves the
            // size unchanged.
            try
            {
                HostVM hvm = GetParent();
                Form form = hvm.DialogHostView;
                form.Height = 600;
                form.Width = 650;
            }
            catch (Exception)
            {
            }
        }
     

        #endregion
    }
}
