/*
 * Loads messages for the user from a message service, keeps them in MessagesColl for binding, and
 * opens a chosen message in a modeless dialog that hosts a WPF view inside a WinForms form. The
 * constructor builds every RelayCommand, and each CanExecute method returns true. Most work goes
 * through the parent host view model from GetParent: its Msg2UserService for background fetches,
 * its dispatcher, its dialog host and its host application. Ignoring, closing and "do not show
 * again" record message Uids in the shared AppDataSrv.Instance.AppStatus and save it to
 * "status.data" without awaiting the save. Background fetches replace MessagesColl as a whole, and
 * can then pop up the newest message the user has not suppressed.
 */
using MahApps.Metro.Controls;
using EVREDOR.COM.PL.Attributes;
using EVREDOR.COM.PL.Commands;
using EVREDOR.COM.PL.Extensions;
using EVREDOR.COM.PL.Messages;
using EVREDOR.COM.PL.Models;
using EVREDOR.COM.PL.Services;
using EVREDOR.COM.PL.Utils;
using EVREDOR.COM.PL.Validation;
using EVREDOR.COM.PL.Views;
using EVREDOR.COM.Utils;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms.Integration;
using System.Windows.Input;
using System.Windows.Threading;
using static EVREDOR.COM.PL.Services.DlgSrv;

namespace EVREDOR.COM.PL.ViewModels
{
    public class HomeVM : BaseWorkSpaceVM
    {
        /// <summary>
        /// The commands are built here so that the bound ICommand properties already hold values
        /// when a view first reads them.
        /// </summary>
        public HomeVM() : base("Home")
        {
            CommandsInitialization();
        }
        /// <summary>
        /// Swaps MessagesColl for a one-item collection built in memory, so the list and the
        /// message dialog can be shown without calling the service.
        /// </summary>
        private void DebugInit()
        {
            MessagesColl = new ObservableCollection<MessageToUserM>
            {
                new MessageToUserM(){
                    CreatedDateAndTime = DateTime.Now,
                    ModifiedDateAndTime = DateTime.Now,
                    Id = 999,
                    Uid = Guid.NewGuid().ToString(),
                    IsPublic = true,
                    ViewsCount = 2,
                    IsLTR = false,
                    LinkText = "Click Here",
                    LinkUri = "www.vendor.example",
                    Title ="Test Message",
                    Content = "נראה לי עובד"
                }
            };
        }

        #region Properties
        private ICommand _LinkClickCmd;
        private ICommand _SetNewClientIdCmd;
        private ICommand _ReadMessageCmd;
        private ICommand _GetPublicMessagesCmd;
        private ICommand _GetAllMessagesCmd;
        private ICommand _GetAndShowLastMessageCmd;
        private ICommand _IgnoreMsgCmd;

        private ICommand _CloseCmd;
        private ICommand _CloseAndIgnoreMsgCmd;

        /// <summary>
        /// When true, Close adds every message currently in MessagesColl to the ignore list before
        /// it closes the dialog host.
        /// </summary>
        private bool _IsIgnoreCurrentMsgs = false;
        public bool IsIgnoreCurrentMsgs
        {
            get { return _IsIgnoreCurrentMsgs; }
            set
            {
                if (_IsIgnoreCurrentMsgs != value)
                {
                    _IsIgnoreCurrentMsgs = value;
                    Notify(nameof(IsIgnoreCurrentMsgs));
                }
            }
        }
        /// <summary>
        /// The update methods assign a new collection, so this setter raises the change
        /// notification. IgnoreMsg removes items in place instead and relies on
        /// ObservableCollection's own change events.
        /// </summary>
        private ObservableCollection<MessageToUserM> _MessagesColl = new ObservableCollection<MessageToUserM>();
        public ObservableCollection<MessageToUserM> MessagesColl
        {
            get { return _MessagesColl; }
            set
            {
                if (_MessagesColl != value)
                {
                    _MessagesColl = value;
                    Notify(nameof(MessagesColl));
                }
            }
        }
        private string _DebugMsg = string.Empty;
        public string DebugMsg
        {
            get { return _DebugMsg; }
            set
            {
                if (_DebugMsg != value)
                {
                    _DebugMsg = value;
                    Notify(nameof(DebugMsg));
                }
            }
        }

        /// <summary>
        /// Sizes the parent's dialog host to 650 by 600. Any exception raised while resolving the
        /// host or setting its size is swallowed, so callers never see a failure.
        /// </summary>
        public void SetHostWindowHeight()
        {
            try
            {
                var host = this.GetParent();
                var wfHost = host.DialogHostView;
                wfHost.Height = 600;
                wfHost.Width = 650;
            }
            catch (Exception) { }
        }
        #endregion

        #region Commands

        // Initialization of the commands

        private void CommandsInitialization()
        {
            // Each CanExecute lambda ignores the command parameter. Execute receives the bound
            // CommandParameter as its object argument.
            _GetAllMessagesCmd = new RelayCommand(GetAllMessages, param => GetAllMessages_CanExecute());
            _SetNewClientIdCmd = new RelayCommand(SetNewClientId, param => SetNewClientId_CanExecute());
            _GetPublicMessagesCmd = new RelayCommand(GetPublicMessages, param => GetPublicMessages_CanExecute());
            _ReadMessageCmd = new RelayCommand(ReadMessage, param => ReadMessage_CanExecute());
            _GetAndShowLastMessageCmd = new RelayCommand(GetAndShowLastMessage, param => GetAndShowLastMessage_CanExecute());

            _LinkClickCmd = new RelayCommand(LinkClick, param => LinkClick_CanExecute());
            _IgnoreMsgCmd = new RelayCommand(IgnoreMsg, param => IgnoreMsg_CanExecute());

            _CloseCmd = new RelayCommand(Close, param => Close_CanExecute());
            _CloseAndIgnoreMsgCmd = new RelayCommand(CloseAndIgnoreMsg, param => CloseAndIgnoreMsg_CanExecute());
        }

        //get commands

        public ICommand LinkClickCmd
        {
            get { return _LinkClickCmd; }
            set { _LinkClickCmd = value; }
        }
        //bool canexec
        public bool LinkClick_CanExecute()
        {
            return true;
        }
        //do operation
        private void LinkClick(object o)
        {
            // The command parameter has to be a MessageToUserM. Anything else, null included,
            // makes the click do nothing.
            MessageToUserM message = o as MessageToUserM;
            if (message == null) return;
            try
            {
                Uri linkUri;
                // An empty or non-web link returns here, before a browser starts or a view is
                // counted.
                if (!TryGetWebUri(message.LinkUri, out linkUri)) return;
                // UseShellExecute = true lets the shell open the URL with its registered handler
                // instead of treating it as a path to an executable.
                var startInfo = new ProcessStartInfo { FileName = linkUri.AbsoluteUri, UseShellExecute = true };
                // After the launch, the view counter goes up through UpdateMessageViews, which
                // blocks until the service answers. Its bool result is discarded, and an exception
                // from either step is swallowed by the catch below.
                Process.Start(startInfo);
                //increase messageview
                _ = UpdateMessageViews(message);
            }
            catch (Exception) { }
        }

        private static bool TryGetWebUri(string link, out Uri uri)
        {
            uri = null;
            if (string.IsNullOrWhiteSpace(link)) return false;
            link = link.Trim();
            if (!Uri.TryCreate(link, UriKind.Absolute, out uri)
                && !Uri.TryCreate(Uri.UriSchemeHttp + Uri.SchemeDelimiter + link, UriKind.Absolute, out uri))
                return false;
            return uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps;
        }

        public ICommand SetNewClientIdCmd
        {
            get { return _SetNewClientIdCmd; }
            set { _SetNewClientIdCmd = value; }
        }
        //bool canexec
        public bool SetNewClientId_CanExecute()
        {
            return true;
        }
        //do operation
        private void SetNewClientId(object o)
        {
            // Puts a fresh GUID in place of the shared client's Uid. This method does not save it.
            AppDataSrv.Instance.AppClient.ClientUid = Guid.NewGuid().ToString();
        }

        public ICommand ReadMessageCmd
        {
            get { return _ReadMessageCmd; }
            set { _ReadMessageCmd = value; }
        }
        //bool canexec
        public bool ReadMessage_CanExecute()
        {
            return true;
        }
        //do operation
        private void ReadMessage(object o)
        {
            // A parameter that is not a message is reported together with its ToString text, which
            // is empty when the parameter is null. The unqualified ShowMessage call below binds to
            // this class's instance method, because class members are found before the
            // using-static import of DlgSrv.
            MessageToUserM messageToUM = o as MessageToUserM;
            if (messageToUM == null)
            {
                DlgSrv.ShowMessage($"Message Format Error: {o?.ToString()}");
                return;
            }
            else ShowMessage(messageToUM);
        }

        public ICommand GetPublicMessagesCmd { get => _GetPublicMessagesCmd; set => _GetPublicMessagesCmd = value; }
        public bool GetPublicMessages_CanExecute()
        {
            return true;
        }
        /// <summary>
        /// Dispatcher.Invoke waits until the action has run at Background priority. The action only
        /// starts the fetch, so the command returns before any messages arrive. The named argument
        /// picks the bool overload of UpdatePublicMessagesAsync.
        /// </summary>
        private void GetPublicMessages(object o)
        {
            try
            {
                var host = this.GetParent();
                var dispatcher = host.AppHostView.Dispatcher;
                dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
                {
                    UpdatePublicMessagesAsync(showLastMessage: false);
                }));
            }
            catch (Exception) { }
        }

        public ICommand GetAllMessagesCmd { get => _GetAllMessagesCmd; set => _GetAllMessagesCmd = value; }
        public bool GetAllMessages_CanExecute()
        {
            return true;
        }
        /// <summary>
        /// The fetch starts on the calling thread. An exception while the host and dispatcher are
        /// being resolved stops the fetch from starting and is swallowed.
        /// </summary>
        private void GetAllMessages(object o)
        {
            try
            {
                var host = this.GetParent();
                var dispatcher = host.AppHostView.Dispatcher;
                UpdateAllMessagesAsync();
            }
            catch (Exception) { }
        }

        public ICommand GetAndShowLastMessageCmd { get => _GetAndShowLastMessageCmd; set => _GetAndShowLastMessageCmd = value; }
        public bool GetAndShowLastMessage_CanExecute()
        {
            return true;
        }
        /// <summary>
        /// Delegates to the public parameterless overload, so the command and direct callers take
        /// the same path.
        /// </summary>
        private void GetAndShowLastMessage(object o)
        {
            GetAndShowLastMessage();
        }




        // IgnoreMsgCmd
        public ICommand IgnoreMsgCmd
        {
            get { return _IgnoreMsgCmd; }
            set { _IgnoreMsgCmd = value; }
        }
        //bool canexec
        public bool IgnoreMsg_CanExecute()
        {
            return true;
        }
        //do operation
        private void IgnoreMsg(object o)
        {
            try
            {
                // The message leaves the visible list first. It is then recorded through
                // AddIgnoreMessage with a false flag, and the status is saved. Both results are
                // discarded, so this method never observes their completion or failure.
                var host = this.GetParent();
                var message = o as MessageToUserM;
                this.MessagesColl.Remove(message);
                _ = AppDataSrv.Instance.AppStatus.AddIgnoreMessage(message, false);
                _ = AppDataSrv.Instance.SaveData(AppDataSrv.Instance.AppStatus, "status.data");
            }
            catch (Exception) { }
        }

        // Close

        public ICommand CloseCmd
        {
            get { return _CloseCmd; }
            set { _CloseCmd = value; }
        }
        //bool canexec
        public bool Close_CanExecute()
        {
            return true;
        }
        //do operation
        private void Close(object o)
        {
            // Unlike most commands here, Close has no try/catch, so a failure while resolving the
            // host or closing propagates to the command caller.
            var host = this.GetParent();
            if (this.IsIgnoreCurrentMsgs)
            {
                // ToList takes a snapshot, so AddIgnoreMessages works on a fixed list even if
                // MessagesColl changes later.
                var list = this.MessagesColl.ToList();
                AppDataSrv.Instance.AppStatus.AddIgnoreMessages(list);
                _ = AppDataSrv.Instance.SaveData(AppDataSrv.Instance.AppStatus, "status.data");
            }
            host.DialogHostView.Close();
        }

        public ICommand CloseAndIgnoreMsgCmd
        {
            get { return _CloseAndIgnoreMsgCmd; }
            set { _CloseAndIgnoreMsgCmd = value; }
        }
        //bool canexec
        public bool CloseAndIgnoreMsg_CanExecute()
        {
            return true;
        }
        //do operation
        private void CloseAndIgnoreMsg(object o)
        {
            // Does the same as Close with IsIgnoreCurrentMsgs taken as true: every current message
            // is ignored and saved, and then the dialog host closes.
            var host = this.GetParent();
            var list = this.MessagesColl.ToList();
            AppDataSrv.Instance.AppStatus.AddIgnoreMessages(list);
            _ = AppDataSrv.Instance.SaveData(AppDataSrv.Instance.AppStatus, "status.data");
            host.DialogHostView.Close();
        }

        public void GetAndShowLastMessage()
        {
            try
            {
                var host = this.GetParent();
                var dispatcher = host.AppHostView.Dispatcher;
                // Matches GetPublicMessages, except that the newest unsuppressed message is also
                // shown once the fetch completes.
                dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
                {
                    UpdatePublicMessagesAsync(showLastMessage: true);
                }));
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Keeps messages whose Uid is missing from MessagesStatus or maps to false, then returns
        /// the one with the latest ModifiedDateAndTime, or null when none remain. Example: A
        /// (status true, 10:00), B (no entry, 11:00) and C (false, 12:00) filter to B and C, and C
        /// is returned. On a tie the earlier input item wins, because OrderByDescending is stable.
        /// A null dictionary is replaced on the appStatus passed in, so that fix-up stays.
        /// </summary>
        private MessageToUserM FilterLastPublicMessage(AppStatusM appStatus, List<MessageToUserM> messages)
        {
            MessageToUserM msg = null;
            var filteredMessages = new List<MessageToUserM>();
            var orderedMessages = new List<MessageToUserM>();
            if (appStatus.MessagesStatus == null) appStatus.MessagesStatus = new Dictionary<string, bool>();
            foreach (var item in messages)
            {
                if (appStatus.MessagesStatus.ContainsKey(item.Uid))
                {
                    if (appStatus.MessagesStatus[item.Uid] == false)
                        filteredMessages.Add(item);
                }
                else
                {
                    filteredMessages.Add(item);
                }
            }
            orderedMessages = filteredMessages.OrderByDescending(x => x.ModifiedDateAndTime).ToList();
            if (orderedMessages.Count > 0) msg = orderedMessages.First();
            return msg;
        }
        /// <summary>
        /// Uses the same filter as FilterLastPublicMessage, but checks the settings' MessagesStatus
        /// and returns the whole filtered list, newest first. An empty input returns an empty list.
        /// </summary>
        private List<MessageToUserM> FilterLastPublicMessages(AppSettingsM appSettings, List<MessageToUserM> messages)
        {
            MessageToUserM msg = null;
            var filteredMessages = new List<MessageToUserM>();
            var orderedMessages = new List<MessageToUserM>();
            if (appSettings.MessagesStatus == null) appSettings.MessagesStatus = new Dictionary<string, bool>();
            foreach (var item in messages)
            {
                if (appSettings.MessagesStatus.ContainsKey(item.Uid))
                {
                    if (appSettings.MessagesStatus[item.Uid] == false)
                        filteredMessages.Add(item);
                }
                else
                {
                    filteredMessages.Add(item);
                }
            }
            orderedMessages = filteredMessages.OrderByDescending(x => x.ModifiedDateAndTime).ToList();
            if (orderedMessages.Count > 0) msg = orderedMessages.First();
            return orderedMessages;
        }

        /// <summary>
        /// The view count goes up first, and this blocks. The WPF view is then placed in the form's
        /// Host1 and the FormClosing handler is attached before the dialog is shown. Because the
        /// dialog is modeless, this method returns right away, and "do not show again" is handled
        /// later when the form closes.
        /// </summary>
        public void ShowMessage(MessageToUserM messageToUser)
        {
            UpdateMessageViews(messageToUser);
            var windowViewModel = new MessageToUserWindowVM();
            var msgUserView = new MessageToUserView();

            msgUserView.DataContext = windowViewModel;

            var wfDialogHost = new WinFormDialogHost();
            wfDialogHost.Host1.Child = msgUserView;
            wfDialogHost.FormClosing += WinFormDialogHost_FormClosing;
            windowViewModel.DialogHostView = wfDialogHost;
            windowViewModel.MessageObj = messageToUser;
            wfDialogHost.Text = messageToUser.Title;
            windowViewModel.WindowTitle = messageToUser.Title;
            // IsUseDefaultBrowserToNavigate stays false only while SetMessagePage runs, and is
            // true again before the dialog is shown.
            windowViewModel.IsUseDefaultBrowserToNavigate = false;
            SetMessagePage(msgUserView);
            windowViewModel.IsUseDefaultBrowserToNavigate = true;
            var parentViewModel = GetParent();
            parentViewModel.HostApplication.ShowModelessDialog(wfDialogHost);
            
        }
        private void SetMessagePage(MessageToUserView msgView)
        {
            string curr = System.IO.Directory.GetCurrentDirectory();
        }
        /// <summary>
        /// Walks back from the closing form through Host1.Child and DataContext to the message. If
        /// the user asked not to see it again, its Uid is set to true in MessagesStatus and the
        /// status is saved, which makes FilterLastPublicMessage skip it next time. MessagesStatus
        /// must be non-null at this point.
        /// </summary>
        private void WinFormDialogHost_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            var winDialogHost = sender as WinFormDialogHost;
            var msgView = winDialogHost.Host1.Child as MessageToUserView;
            var windowViewModel = msgView.DataContext as MessageToUserWindowVM;
            var messageToUser = windowViewModel.MessageObj;

            if (windowViewModel.IsDoNotShowAgain)
            {
                HostVM host = this.GetParent();
                // If any existing key compares equal to the Uid, the indexer overwrites that
                // entry. Otherwise Add inserts it.
                var msg = AppDataSrv.Instance.AppStatus.MessagesStatus.Where(x => x.Key.CompareTo(messageToUser.Uid) == 0);
                if (msg.Count() > 0)
                {
                    AppDataSrv.Instance.AppStatus.MessagesStatus[messageToUser.Uid] = true;
                }
                else
                {
                    AppDataSrv.Instance.AppStatus.MessagesStatus.Add(messageToUser.Uid, true);
                }
                _ = AppDataSrv.Instance.SaveData(AppDataSrv.Instance.AppStatus, "status.data");
            }

        }
        /// <summary>
        /// Does the same "do not show again" bookkeeping as WinFormDialogHost_FormClosing, but for
        /// a message shown in a WPF MessageToUserWindow.
        /// </summary>
        private void MsgView_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            MessageToUserWindow msgView = sender as MessageToUserWindow;
            var windowViewModel = msgView.DataContext as MessageToUserWindowVM;
            var messageToUser = windowViewModel.MessageObj;

            if (windowViewModel.IsDoNotShowAgain)
            {
                HostVM host = this.GetParent();
                var msg = AppDataSrv.Instance.AppStatus.MessagesStatus.Where(x => x.Key.CompareTo(messageToUser.Uid) == 0);
                if (msg.Count() > 0)
                {
                    AppDataSrv.Instance.AppStatus.MessagesStatus[messageToUser.Uid] = true;
                }
                else
                {
                    AppDataSrv.Instance.AppStatus.MessagesStatus.Add(messageToUser.Uid, true);
                }
                _ = AppDataSrv.Instance.SaveData(AppDataSrv.Instance.AppStatus, "status.data");
            }
        }

        //get Messages from server
        private void UpdateAllMessagesAsync()
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();
            var parentViewModel = GetParent();
            // Task.Run unwraps the service's task, and TaskAwaiter.OnCompleted captures the
            // current SynchronizationContext. When this is called from the UI thread, the
            // continuation runs there, which is the thread bound views expect for the MessagesColl
            // replacement.
            var task = Task.Run(() => parentViewModel.Msg2UserService.GetAllMessagesAsync());

            task.GetAwaiter().OnCompleted(() =>
            {
                // use just like the synchronous variable assignment:
                var result = task.Result;

                // A null result leaves the previous collection in place. If the fetch faulted,
                // task.Result throws an AggregateException at this point.
                if (result != null)
                    MessagesColl = new ObservableCollection<MessageToUserM>(result);

                sw.Stop();
            });
        }
        /// <summary>
        /// Fetches through the parent's service in the background. On completion it shows the full,
        /// unfiltered result in MessagesColl. The ignore/status filter only decides which message,
        /// if any, pops up when showLastMessage is true.
        /// </summary>
        public void UpdatePublicMessagesAsync(bool showLastMessage = true)
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();
            var parentViewModel = GetParent();
            var task = Task.Run(() => parentViewModel.Msg2UserService.GetPublicMessagesAsync());

            task.GetAwaiter().OnCompleted(() =>
            {
                // use just like the synchronous variable assignment:
                var result = task.Result;

                if (result != null)
                {
                    MessagesColl = new ObservableCollection<MessageToUserM>(result);
                    if (showLastMessage)
                    {
                        var lastMsg = FilterLastPublicMessage(AppDataSrv.Instance.AppStatus, result);
                        if (lastMsg != null)
                        {
                            ShowMessage(lastMsg);
                        }
                    }
                }

                sw.Stop();
            });
        }
        /// <summary>
        /// Blocks on the singleton service rather than the parent's. With noFilter, every message
        /// is listed. Otherwise the ignore-list filter runs, and that also saves the status.
        /// </summary>
        public void UpdatePublicMessages(bool noFilter = false)
        {
            var noAsync = AsyncHelpers.RunSync<List<MessageToUserM>>(() => Msg2UserSrv.Instance.GetPublicMessagesAsync());
            if (noFilter)
                MessagesColl = new ObservableCollection<MessageToUserM>(noAsync);
            else
                MessagesColl = new ObservableCollection<MessageToUserM>(FilterMessagesByAppSettings(noAsync));
        }
        /// <summary>
        /// Filtering goes through AppStatus.FilterByIgnoreList, and the status is saved right after
        /// without awaiting the save.
        /// </summary>
        private List<MessageToUserM> FilterMessagesByAppSettings(List<MessageToUserM> messages)
        {
            List<MessageToUserM> retVal = new List<MessageToUserM>();
            HostVM parentViewModel = GetParent();

            retVal = AppDataSrv.Instance.AppStatus.FilterByIgnoreList(messages);
            _ = AppDataSrv.Instance.SaveData(AppDataSrv.Instance.AppStatus, "status.data");

            return retVal;
        }
        /// <summary>
        /// Reflects whatever the last update stored, whether that was filtered or not, and returns
        /// false before any fetch has finished.
        /// </summary>
        public bool IsHasPublicMessagesToShow()
        {
            if (MessagesColl.Count() > 0) return true;
            else return false;
        }
        /// <summary>
        /// Runs synchronously despite its name: it blocks on the singleton service. A null result
        /// leaves MessagesColl untouched, and any other result is filtered by the ignore list
        /// without a save. A call with no arguments binds to this overload rather than the bool
        /// one, because C# prefers the candidate that needs no default arguments.
        /// </summary>
        public void UpdatePublicMessagesAsync()
        {
            HostVM parentViewModel = GetParent();
            Stopwatch sw = new Stopwatch();
            sw.Start();

            var list = AsyncHelpers.RunSync<List<MessageToUserM>>(() => Msg2UserSrv.Instance.GetPublicMessagesAsync());
            if (list == null) return;
            var notHiddenList = AppDataSrv.Instance.AppStatus.FilterByIgnoreList(list);
            MessagesColl = new ObservableCollection<MessageToUserM>(notHiddenList);

            sw.Stop();
        }
        /// <summary>
        /// Blocks on the singleton service and turns a null reply into an empty list, so callers
        /// never need a null check.
        /// </summary>
        private List<MessageToUserM> GetPublicMessages()
        {
            var noAsync = AsyncHelpers.RunSync<List<MessageToUserM>>(() => Msg2UserSrv.Instance.GetPublicMessagesAsync());
            if (noAsync == null) return new List<MessageToUserM>();
            else return noAsync;
        }

        //Increase views count
        public bool UpdateMessageViews(MessageToUserM message)
        {
            // Blocks the calling thread, often the UI thread, until the service has recorded a
            // view for message.Id, and returns the service's bool. The message must be non-null.
            bool retVal = AsyncHelpers.RunSync<bool>(() => Msg2UserSrv.Instance.UpdateMessageViews(message.Id));
            return retVal;
        }

        #endregion
    }
}
