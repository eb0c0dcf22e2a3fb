/*
 * Holds app-wide status: a per-message show/hide map keyed by uid, an opt-out of server messages,
 * a usage-data collection flag and a first-use flag. The message logic matches AppSettingsM, but
 * this class has no client uid. FilterByIgnoreList prunes stale entries, then returns shown and
 * first-seen messages, recording the new ones as shown. AddIgnoreMessages hides messages.
 * SetDefault must run, or MessagesStatus be assigned, before any message method, because the map
 * starts null.
 */
namespace EVREDOR.COM.PL.Models
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;

    public class AppStatusM : BaseM
    {
        private Dictionary<string, bool> _MessagesStatusDic = null;        
        private bool _IsIgnoreFutureMsg;
        /// <summary>
        /// The initializer makes a new instance collect usage data even before SetDefault, which
        /// sets true again.
        /// </summary>
        private bool _IsCollectUsageData = true;
        private bool _IsFirstUse;

         public Dictionary<string, bool> MessagesStatus { get { return _MessagesStatusDic; }
            set {
                // The dictionary is compared by reference. Editing the current map and assigning
                // it back raises nothing; only a different instance notifies.
                if (_MessagesStatusDic != value)
                {
                    _MessagesStatusDic = value;
                    Notify("MessagesStatus");
                }
            }
        }

        public bool IsIgnoreFutureMsg
        {
            get { return _IsIgnoreFutureMsg; }
            set
            {
                if (_IsIgnoreFutureMsg != value)
                {
                    _IsIgnoreFutureMsg = value;
                    Notify("IsIgnoreFutureMsg");
                }
            }
        }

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

        public bool IsFirstUse
        {
            get { return _IsFirstUse; }
            set
            {
                if (_IsFirstUse != value)
                {
                    _IsFirstUse = value;
                    Notify("IsFirstUse");
                }
            }
        }
        

        public AppStatusM()
        {
            CommandsInitialization();
        }

        /// <summary>
        /// Writes fields only, so nothing notifies. The map is replaced by an empty one, discarding
        /// all hide choices, and usage collection is switched back on.
        /// </summary>
        public void SetDefault()
        {          
            _MessagesStatusDic = new Dictionary<string, bool>();
            _IsIgnoreFutureMsg = false;
            _IsCollectUsageData = true;
            _IsFirstUse = true;
        }

        private void CommandsInitialization()
        {
        }

        /// <summary>
        /// True exactly when IsIgnoreFutureMsg is false.
        /// </summary>
        public bool CanLoadServerMsg()
        {
            bool isLoad = true;
            if (IsIgnoreFutureMsg)
                isLoad = false;
            else
                isLoad = true;
         
            return isLoad;           
        }

        /// <summary>
        /// Example: keys {"A1", "b2"} with one message "a1". The case-insensitive match keeps "A1"
        /// and removes "b2". The later ContainsKey("a1") is case-sensitive, though, and does not
        /// find "A1".
        /// </summary>
        private void ClearMessagesStatus(List<MessageToUserM> messages)
        {
            List<string> keysToRemove = new List<string>();
            foreach (var kvp in this.MessagesStatus)
            {
                IEnumerable<MessageToUserM> messagesIEnum = messages
               .Where(message => String.Compare(message.Uid, kvp.Key, true) == 0);
                if (messagesIEnum.Count() == 0)
                {
                    keysToRemove.Add(kvp.Key);
                }
            }
            foreach(var key in keysToRemove)
            {
                this.MessagesStatus.Remove(key);
            }
        }

        /// <summary>
        /// The result keeps input order. A message whose Uid is null throws ArgumentNullException
        /// at ContainsKey. Messages absent from the map are added as shown before being returned.
        /// </summary>
        public List<MessageToUserM> FilterByIgnoreList(List<MessageToUserM> messages)
        {
            List<MessageToUserM> filtered = new List<MessageToUserM>();
            ClearMessagesStatus(messages);
            foreach (var message in messages)
            {
                var isAdd = false;
                if (this.MessagesStatus.ContainsKey(message.Uid))
                {
                    bool isShow;
                    if (this.MessagesStatus.TryGetValue(message.Uid, out isShow))
                    {
                        // A stored false hides the message. Such entries come only from
                        // AddIgnoreMessage with false, as used by AddIgnoreMessages.
                        if (isShow)
                            isAdd = true;
                    }

                }
                else
                {
                    this.AddIgnoreMessage(message, true);
                    isAdd = true;           
                }
                if (isAdd)
                {
                    filtered.Add(message);
                }
            }
            return filtered;
        }

        /// <summary>
        /// Overwrites or adds the entry in place, so no MessagesStatus notification is raised.
        /// </summary>
        public void AddIgnoreMessage(MessageToUserM message, bool isShow)
        {
            if (this.MessagesStatus.ContainsKey(message.Uid))
            {
                this.MessagesStatus[message.Uid] = isShow;
            }
            else
            {
                this.MessagesStatus.Add(message.Uid, isShow);
            }
        }
        /// <summary>
        /// A null list throws NullReferenceException; otherwise each message's entry becomes false.
        /// </summary>
        public void AddIgnoreMessages(List<MessageToUserM> messages)
        {
            messages.ForEach(x => AddIgnoreMessage(x,false));
        }
    }
}
