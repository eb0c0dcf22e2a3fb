/*
 * Backs a "Home" workspace that exposes a message collection, a debug string and nine relay
 * commands. The commands reach the parent HostVM to get its UI dispatcher, its dialog view and its
 * application host. To show a message, the code first records a view through Msg2UserSrv, then
 * places a WPF view inside a WinForms dialog host and shows it modeless. When that dialog closes
 * with "do not show again" checked, the message Uid is marked true in AppStatus.MessagesStatus and
 * saved to "status.data". The filter methods keep only messages whose Uid has no entry or maps to
 * false, and sort them newest first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using System.Windows.Forms;
using EVREDOR.COM.PL.Commands;
using EVREDOR.COM.PL.Models;
using EVREDOR.COM.PL.Services;
using EVREDOR.COM.PL.Views;
using EVREDOR.COM.Utils;

namespace EVREDOR.COM.PL.ViewModels.Design
{
    public class HomeVMMock : BaseWorkSpaceVM
    {
        /// <summary>
        /// The setter replaces the collection only when a different instance is assigned, and then
        /// raises Notify so bindings pick up the new object.
        /// </summary>
        private ObservableCollection<MessageToUserMMock> _MessagesColl = new ObservableCollection<MessageToUserMMock>();
        private string _DebugMsg = string.Empty;

        /// <summary>
        /// Passes "Home" to the base constructor, then builds the commands so that the command
        /// properties are not null once bindings read them.
        /// </summary>
        public HomeVMMock() : base("Home")
        {
            CommandsInitialization();
        }

        /// <summary>
        /// Each RelayCommand pairs an execute method with a CanExecute predicate. Every predicate
        /// in this class returns true, so all nine commands stay enabled.
        /// </summary>
        private void CommandsInitialization()
        {
            _GetAllMessagesCmd = new RelayCommand(GetAllMessages, param => this.GetAllMessages_CanExecute());
            _SetNewClientIdCmd = new RelayCommand(SetNewClientId, param => this.SetNewClientId_CanExecute());
            _GetPublicMessagesCmd = new RelayCommand(GetPublicMessages, param => this.GetPublicMessages_CanExecute());
            _ReadMessageCmd = new RelayCommand(ReadMessage, param => this.ReadMessage_CanExecute());
            _GetAndShowLastMessageCmd = new RelayCommand(GetAndShowLastMessage, param => this.GetAndShowLastMessage_CanExecute());
            _LinkClickCmd = new RelayCommand(LinkClick, param => this.LinkClick_CanExecute());
            _IgnoreMsgCmd = new RelayCommand(IgnoreMsg, param => this.IgnoreMsg_CanExecute());
            _CloseAndIgnoreMsgCmd = new RelayCommand(CloseAndIgnoreMsg, param => this.CloseAndIgnoreMsg_CanExecute());
            _CloseCmd = new RelayCommand(Close, param => this.Close_CanExecute());
        }

        #region Public properties
        public ObservableCollection<MessageToUserMMock> MessagesColl
        {
            get
            {
                return _MessagesColl;
            }
            set
            {
                if (_MessagesColl != value)
                {
                    _MessagesColl = value;
                    Notify("MessagesColl");
                }
            }
        }
        public string DebugMsg
        {
            get { return _DebugMsg; }
            set
            {
                // Strings compare by value here, so assigning equal text raises no notification.
                if (_DebugMsg != value)
                {
                    _DebugMsg = value;
                    Notify("DebugMsg");
                }
            }
        }
        #endregion

        #region Commands
        /// <summary>
        /// These fields are filled once in CommandsInitialization. The public setters let other
        /// code replace a command later.
        /// </summary>
        private ICommand _LinkClickCmd;
        private ICommand _SetNewClientIdCmd;
        private ICommand _ReadMessageCmd;
        private ICommand _GetPublicMessagesCmd;
        private ICommand _GetAllMessagesCmd;
        private ICommand _GetAndShowLastMessageCmd;
        private ICommand _IgnoreMsgCmd;
        private ICommand _CloseCmd;
        private ICommand _CloseAndIgnoreMsgCmd;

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
        /// The parameter must be a MessageToUserM; anything else is ignored silently. The link is
        /// checked first, then started as a process. The view count is updated only if
        /// Process.Start did not throw. Any failure is logged, not shown to the user.
        /// </summary>
        private void LinkClick(object o)
        {
            MessageToUserM message = o as MessageToUserM;
            if (message == null)
                return;

            Uri linkUri;
            // A link that is not a web link is logged, and no process is started.
            if (!TryGetWebLink(message.LinkUri, out linkUri))
            {
                LogSrv.Instance.Log.Error(string.Format($"Open Link: unsupported link '{message.LinkUri}'"));
                return;
            }

            try
            {
                var startInfo = new System.Diagnostics.ProcessStartInfo
                {
                    FileName = linkUri.AbsoluteUri
                };
                System.Diagnostics.Process.Start(startInfo);

                UpdateMessageViews(message);
            }
            catch (Exception exc)
            {
                LogSrv.Instance.Log.Error(string.Format($"Open Link: {exc.Message}"));
            }
        }

        private static bool TryGetWebLink(string link, out Uri uri)
        {
            uri = null;
            if (string.IsNullOrWhiteSpace(link))
                return false;

            string value = link.Trim();
            if (Uri.TryCreate(value, UriKind.Absolute, out uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
                return true;

            // The "://" check stops text that already names another scheme from being wrapped as
            // http. The host check rejects input whose http form has an empty host.
            if (!value.Contains("://")
                && Uri.TryCreate(Uri.UriSchemeHttp + "://" + value, UriKind.Absolute, out uri)
                && uri.Scheme == Uri.UriSchemeHttp
                && !string.IsNullOrEmpty(uri.Host))
                return true;

            // Cleared because an earlier TryCreate may have set uri to a URI that was not
            // accepted.
            uri = null;
            return false;
        }

        public ICommand SetNewClientIdCmd
        {
            get { return _SetNewClientIdCmd; }
            set { _SetNewClientIdCmd = value; }
        }
        public bool SetNewClientId_CanExecute()
        {
            return true;
        }
        /// <summary>
        /// Each call gives the client a new random GUID in its hyphenated string form.
        /// </summary>
        private void SetNewClientId(object o)
        {
            AppDataSrv.Instance.AppClient.ClientUid = Guid.NewGuid().ToString();
        }

        public ICommand ReadMessageCmd
        {
            get { return _ReadMessageCmd; }
            set { _ReadMessageCmd = value; }
        }

        public bool ReadMessage_CanExecute()
        {
            return true;
        }

        /// <summary>
        /// For a parameter that is not a MessageToUserM, an error dialog shows its ToString text,
        /// or empty text when it is null. A valid message goes to ShowMessage.
        /// </summary>
        private void ReadMessage(object o)
        {
            MessageToUserM message = o as MessageToUserM;
            if (message == null)
            {
                DlgSrv.ShowMessage(String.Format($"Message Format Error: {o?.ToString()}"));
                return;
            }

            ShowMessage(message);
        }

        public ICommand GetPublicMessagesCmd
        {
            get { return _GetPublicMessagesCmd; }
            set { _GetPublicMessagesCmd = value; }
        }

        public bool GetPublicMessages_CanExecute()
        {
            return true;
        }

        /// <summary>
        /// Runs the update synchronously on the host view's dispatcher at Background priority, so
        /// the caller waits until it finishes. If the parent is not a HostVM, host is null and the
        /// NullReferenceException is caught, shown in a dialog and logged.
        /// </summary>
        private void GetPublicMessages(object o)
        {
            try
            {
                HostVM host = GetParent() as HostVM;
                Dispatcher uiDispatcher = host.AppHostView.Dispatcher;
                uiDispatcher.Invoke(DispatcherPriority.Background, new Action(delegate ()
                {
                    // false only refreshes the messages; GetAndShowLastMessage passes true.
                    UpdatePublicMessagesAsync(showLastMessage: false);
                }));
            }
            catch (Exception exc) 
            {
                DlgSrv.ShowMessage(exc.Message);
                LogSrv.Instance.Log.Error(string.Format($"{exc.Message}"));
            }
        }

        public ICommand GetAllMessagesCmd
        {
            get { return _GetAllMessagesCmd; }
            set { _GetAllMessagesCmd = value; }
        }

        public bool GetAllMessages_CanExecute()
        {
            return true;
        }

        /// <summary>
        /// Calls the update directly on the calling thread. Exceptions, including a parent that is
        /// not a HostVM, are only logged and never shown to the user.
        /// </summary>
        private void GetAllMessages(object o)
        {
            try
            {
                HostVM host = GetParent() as HostVM;
                Dispatcher uiDispatcher = host.AppHostView.Dispatcher;
                UpdateAllMessagesAsync();
            }
            catch (Exception exc)
            {
                LogSrv.Instance.Log.Error(string.Format($"{exc.Message}"));
            }
        }

        public ICommand GetAndShowLastMessageCmd
        {
            get { return _GetAndShowLastMessageCmd; }
            set { _GetAndShowLastMessageCmd = value; }
        }

        public bool GetAndShowLastMessage_CanExecute()
        {
            return true;
        }

        /// <summary>
        /// The command parameter is dropped, and the work goes to the public parameterless
        /// overload.
        /// </summary>
        private void GetAndShowLastMessage(object o)
        {
            GetAndShowLastMessage();
        }

        public ICommand IgnoreMsgCmd
        {
            get { return _IgnoreMsgCmd; }
            set { _IgnoreMsgCmd = value; }
        }

        public bool IgnoreMsg_CanExecute()
        {
            return true;
        }

        private void IgnoreMsg(object o)
        {
            try
            {
            }
            catch (Exception exc)
            {
                LogSrv.Instance.Log.Error("Ignor message command: " + exc.Message);
            }
        }
        public ICommand CloseCmd
        {
            get { return _CloseCmd; }
            set { _CloseCmd = value; }
        }

        public bool Close_CanExecute()
        {
            return true;
        }
        /// <summary>
        /// There is no exception handling here, so a parent that is not a HostVM throws to the
        /// command's caller.
        /// </summary>
        private void Close(object o)
        {
            HostVM host = GetParent() as HostVM;
            host.DialogHostView.Close();
        }
        public ICommand CloseAndIgnoreMsgCmd
        {
            get { return _CloseAndIgnoreMsgCmd; }
            set { _CloseAndIgnoreMsgCmd = value; }
        }

        public bool CloseAndIgnoreMsg_CanExecute()
        {
            return true;
        }

        private void CloseAndIgnoreMsg(object o)
        {
        }

        #endregion

        /// <summary>
        /// Follows the same dispatcher path as the GetPublicMessages command but passes
        /// showLastMessage true. Failures are only logged.
        /// </summary>
        public void GetAndShowLastMessage()
        {
            try
            {
                HostVM host = GetParent() as HostVM;
                Dispatcher uiDispatcher = host.AppHostView.Dispatcher;
                uiDispatcher.Invoke(DispatcherPriority.Background, new Action(delegate ()
                {
                    UpdatePublicMessagesAsync(showLastMessage: true);
                }));
            }
            catch (Exception exc)
            {
                LogSrv.Instance.Log.Error(string.Format($"{exc.Message}"));
            }
        }

        #region Private methods

        /// <summary>
        /// A message passes if its Uid has no entry in MessagesStatus or maps to false. The passing
        /// messages are sorted by ModifiedDateAndTime, newest first, and the first is returned, or
        /// null when none pass. Example: statuses {A: true, B: false} with messages A at 10:00, B
        /// at 09:00 and C at 11:00 keep B and C, so C is returned.
        /// </summary>
        private MessageToUserM FilterLastPublicMessage(AppSettingsM appSettings, List<MessageToUserM> messages)
        {
            MessageToUserM singleMessage = null;
            List<MessageToUserM> filteredMessages = new List<MessageToUserM>();
            List<MessageToUserM> orderedMessages = new List<MessageToUserM>();

            // The dictionary is created on the settings object passed in, so the caller's
            // AppSettingsM is changed too.
            if (appSettings.MessagesStatus == null)
                appSettings.MessagesStatus = new Dictionary<string, bool>();

            foreach (MessageToUserM msg in messages)
            {
                // Dictionary lookups throw ArgumentNullException if a message has a null Uid.
                if (appSettings.MessagesStatus.ContainsKey(msg.Uid))
                {
                    if (appSettings.MessagesStatus[msg.Uid] == false) //isn't read or canceled
                        filteredMessages.Add(msg);
                }
                else
                {
                    filteredMessages.Add(msg);
                }
            }

            //Now Filter time!
            orderedMessages = filteredMessages.OrderByDescending(x => x.ModifiedDateAndTime).ToList();

            //Get Last message that don't read
            if (orderedMessages.Count > 0)
                singleMessage = orderedMessages.First();

            return singleMessage;
        }

        /// <summary>
        /// Applies the same filter as FilterLastPublicMessage but returns the whole list, newest
        /// first. The list is empty, never null, when nothing passes. OrderByDescending is a stable
        /// sort, so messages with equal timestamps keep their input order.
        /// </summary>
        private List<MessageToUserM> FilterLastPublicMessages(AppSettingsM appSettings, List<MessageToUserM> messages)
        {
            MessageToUserM singleMessage = null;
            List<MessageToUserM> filteredMessages = new List<MessageToUserM>();
            List<MessageToUserM> orderedMessages = new List<MessageToUserM>();

            if (appSettings.MessagesStatus == null)
                appSettings.MessagesStatus = new Dictionary<string, bool>();

            foreach (MessageToUserM msg in messages)
            {
                if (appSettings.MessagesStatus.ContainsKey(msg.Uid))
                {
                    if (appSettings.MessagesStatus[msg.Uid] == false) //isn't read or canceled
                        filteredMessages.Add(msg);
                }
                else
                {
                    filteredMessages.Add(msg);
                }
            }

            //Now Filter time!
            orderedMessages = filteredMessages.OrderByDescending(x => x.ModifiedDateAndTime).ToList();

            //Get Last message that don't read
            if (orderedMessages.Count > 0)
                singleMessage = orderedMessages.First();

            return orderedMessages;
        }

        /// <summary>
        /// A view is recorded before any UI is built. The WPF view goes into the dialog host's
        /// Host1 and is bound to a new window view model holding the message and its title. The
        /// dialog opens modeless through the parent's HostApplication, so this method returns at
        /// once and the "do not show again" choice is handled in WinFormDialogHost_FormClosing.
        /// </summary>
        public void ShowMessage(MessageToUserM messageToUser)
        {
            UpdateMessageViews(messageToUser);

            MessageToUserWindowVM msgVM = new MessageToUserWindowVM();
            MessageToUserView msgView = new MessageToUserView();
            msgView.DataContext = msgVM;
            WinFormDialogHost formHost = new WinFormDialogHost();
            formHost.Host1.Child = msgView;
            // The closing handler is attached before the dialog is shown, so every close of this
            // form reaches it.
            formHost.FormClosing += WinFormDialogHost_FormClosing;
            msgVM.DialogHostView = formHost;
            msgVM.MessageObj = messageToUser;
            formHost.Text = messageToUser.Title;
            msgVM.WindowTitle = messageToUser.Title;
            // IsUseDefaultBrowserToNavigate is false only around SetMessagePage and is true once
            // the dialog is shown.
            msgVM.IsUseDefaultBrowserToNavigate = false;

            SetMessagePage(msgView);
            msgVM.IsUseDefaultBrowserToNavigate = true;

            HostVM host = GetParent() as HostVM;
            //New Form Host Window 
            host.HostApplication.ShowModelessDialog(formHost);
        }

        private void SetMessagePage(MessageToUserView msgView)
        {
            string workingDirectory = Directory.GetCurrentDirectory();
        }

        /// <summary>
        /// Walks from the form to its hosted view, then to the view's DataContext, then to the
        /// message. The casts assume that chain was built by ShowMessage. When IsDoNotShowAgain is
        /// set, the Uid is stored as true, which the filter methods treat as excluded, and the
        /// whole app status is saved.
        /// </summary>
        private void WinFormDialogHost_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            WinFormDialogHost formHost = sender as WinFormDialogHost;
            MessageToUserView msgView = formHost.Host1.Child as MessageToUserView;
            MessageToUserWindowVM msgVM = msgView.DataContext as MessageToUserWindowVM;
            MessageToUserM messageToUser = msgVM.MessageObj as MessageToUserM;

            if (msgVM.IsDoNotShowAgain)
            {
                HostVM host = GetParent() as HostVM;

                // The query only decides whether the key already exists. Dictionary.Add would
                // throw on a duplicate key, so an existing entry is overwritten instead.
                var query = from s in AppDataSrv.Instance.AppStatus.MessagesStatus
                            where s.Key.CompareTo(messageToUser.Uid) == 0
                            select s;

                if (query.Count() > 0)
                {
                    AppDataSrv.Instance.AppStatus.MessagesStatus[messageToUser.Uid] = true;
                }
                else
                {
                    AppDataSrv.Instance.AppStatus.MessagesStatus.Add(messageToUser.Uid, true);
                }

                AppDataSrv.Instance.SaveData(AppDataSrv.Instance.AppStatus, "status.data");
            }

        }

        /// <summary>
        /// Shows a standalone MessageToUserWindow with Show() rather than the dialog host. Its HTML
        /// is the message content wrapped in the embedded CSS template, or the raw content when
        /// wrapping yields an empty string. MsgView_Closing handles the "do not show again" choice
        /// for this window.
        /// </summary>
        public void ShowMessageOLD(MessageToUserM messageToUser)
        {
            UpdateMessageViews(messageToUser);

            MessageToUserWindowVM msgVM = new MessageToUserWindowVM();
            MessageToUserWindow msgView = new MessageToUserWindow();
            MessageToUserView msgUserView = new MessageToUserView();

            WinFormDialogHost FormHost = new WinFormDialogHost();
            FormHost.Host1.Child = msgUserView;
            msgView.DataContext = msgVM;
            msgView.Closing += MsgView_Closing;
            msgVM.MessageObj = messageToUser;
            msgVM.WindowTitle = messageToUser.Title;
            msgVM.IsUseDefaultBrowserToNavigate = true;
            string str = InjectCssStyle(messageToUser.Content);
            if (!String.IsNullOrEmpty(str))
                msgVM.DisplayHTML = str;
            else
                msgVM.DisplayHTML = messageToUser.Content;

            msgView.Show();
        }

        /// <summary>
        /// Reads an embedded manifest resource by its full name. If the resource is missing, the
        /// stream is null and the StreamReader constructor throws, which InjectCssStyle catches.
        /// </summary>
        private string ReadPageTemplate()
        {
            string val = string.Empty;
            Assembly _assembly = Assembly.GetExecutingAssembly();
            string resourceName = "EVREDOR.COM.css.messageStyle.txt";
            using (Stream stream = _assembly.GetManifestResourceStream(resourceName))
            {
                using (StreamReader reader = new StreamReader(stream))
                    {
                    val = reader.ReadToEnd();
                }
            }
            return val;
        }

        /// <summary>
        /// Every occurrence of the placeholder is replaced with the message wrapped in body tags. A
        /// template without the placeholder returns the message unchanged. Any exception gives an
        /// empty string, which ShowMessageOLD treats as a signal to use the raw content.
        /// </summary>
        private string InjectCssStyle(string msg)
        {
            string returnVal = string.Empty;
            try
            {
                string template = ReadPageTemplate();
                if(template.Contains("[...import message...]"))
                    returnVal = template.Replace("[...import message...]", String.Format("<body>" + msg + "</body>"));
                else
                    returnVal = msg;
            }
            catch { }
            return returnVal;
        }

        /// <summary>
        /// Mirrors WinFormDialogHost_FormClosing for the standalone window: when IsDoNotShowAgain
        /// is set, it marks the Uid true and saves "status.data".
        /// </summary>
        private void MsgView_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            MessageToUserWindow win = sender as MessageToUserWindow;
            MessageToUserWindowVM msgVM = win.DataContext as MessageToUserWindowVM;
            MessageToUserM messageToUser = msgVM.MessageObj as MessageToUserM;

            if (msgVM.IsDoNotShowAgain)
            {
                HostVM host = GetParent() as HostVM;

                var query = from s in AppDataSrv.Instance.AppStatus.MessagesStatus
                            where s.Key.CompareTo(messageToUser.Uid) == 0
                            select s;

                if (query.Count() > 0)
                {
                    AppDataSrv.Instance.AppStatus.MessagesStatus[messageToUser.Uid] = true;
                }
                else
                {
                    AppDataSrv.Instance.AppStatus.MessagesStatus.Add(messageToUser.Uid, true);
                }

                AppDataSrv.Instance.SaveData(AppDataSrv.Instance.AppStatus, "status.data");
            }

        }

        private void UpdateAllMessagesAsync()
        {
        }

        public void UpdatePublicMessagesAsync(Boolean showLastMessage = true)
        {
        }

        /// <summary>
        /// Blocks the calling thread until the public messages are fetched. The result stays true
        /// when the fetch returns null or when at least one message survives FilterByIgnoreList. It
        /// is false only when a non-null list filters down to nothing.
        /// </summary>
        public bool IsHasPublicMessagesToShow()
        {
            bool retVal = true;
            HostVM host = GetParent() as HostVM;

            Stopwatch sw = Stopwatch.StartNew();
            List<MessageToUserM> msgs = AsyncHelpers.RunSync(() => Msg2UserSrv.Instance.GetPublicMessagesAsync());
            if (msgs != null)
            {
                List<MessageToUserM> notHiddenList = AppDataSrv.Instance.AppStatus.FilterByIgnoreList(msgs);
                if (notHiddenList.Count > 0)
                    retVal = true;
                else
                    retVal = false;
            }
            sw.Stop();
            return retVal;
        }

        public void UpdatePublicMessagesAsync()
        {
        }

        /// <summary>
        /// Blocks until the fetch completes and turns a null result into an empty list, so callers
        /// can enumerate it without a null check.
        /// </summary>
        private List<MessageToUserM> GetPublicMessages()
        {
            List<MessageToUserM> msgs = AsyncHelpers.RunSync(() => Msg2UserSrv.Instance.GetPublicMessagesAsync());
            if (msgs == null)
                return new List<MessageToUserM>();

            return msgs;
        }

        /// <summary>
        /// Blocks on the service call with message.Id and returns the service's result. A null
        /// message throws inside the lambda.
        /// </summary>
        public Boolean UpdateMessageViews(MessageToUserM message)
        {
            Boolean retVal = false;
            retVal = AsyncHelpers.RunSync(() => Msg2UserSrv.Instance.UpdateMessageViews(message.Id));
            return retVal;
        }
        #endregion

    }
}
