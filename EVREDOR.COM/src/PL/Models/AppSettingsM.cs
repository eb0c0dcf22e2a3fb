/*
 * Keeps per-user message preferences: a map from message uid to whether that message should be
 * shown, a switch that stops loading server messages, a first-use flag and a client uid.
 * FilterByIgnoreList is the main path. It prunes map entries for uids absent from the incoming
 * list, then returns messages marked shown plus messages seen for the first time, recording those
 * as shown. AddIgnoreMessage and AddIgnoreMessages flip entries to hidden.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.Linq;

namespace EVREDOR.COM.PL.Models
{
    public class AppSettingsM : BaseM
    {
        /// <summary>
        /// Stays null until SetDefault runs or MessagesStatus is assigned. Every message method
        /// dereferences it, so calling one earlier throws NullReferenceException.
        /// </summary>
        private Dictionary<string, bool> _MessagesStatusDic = null;
        private string _ClientUid;
        private bool _IsIgnoreFutureMsg;
        private bool _IsFirstUse;

        public Dictionary<string, bool> MessagesStatus { get { return _MessagesStatusDic; }
            set {
                if (_MessagesStatusDic != value)
                {
                    _MessagesStatusDic = value;
                    Notify("MessagesStatus");
                }
            }
        }

        public string ClientUid { get { return _ClientUid; }
            set {
                if (_ClientUid != value)
                {
                    _ClientUid = value;
                    Notify("ClientUid");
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
        



        public AppSettingsM()
        {
            CommandsInitialization();
        }

        /// <summary>
        /// ClientUid goes through its property and notifies, while the map and both flags are set
        /// on fields with no notification. Any hide choices held before are dropped with the old
        /// map.
        /// </summary>
        public void SetDefault()
        {
            ClientUid = Guid.NewGuid().ToString();
            _MessagesStatusDic = new Dictionary<string, bool>();
            _IsIgnoreFutureMsg = false;
            _IsFirstUse = true;
        }
        private void CommandsInitialization()
        {
        }

        /// <summary>
        /// Returns exactly the negation of IsIgnoreFutureMsg.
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
        /// Pruning compares uids ignoring case, while later lookups use the dictionary's default
        /// case-sensitive comparer. Keys are gathered first and removed afterwards because removing
        /// from a Dictionary while enumerating it throws InvalidOperationException.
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
        /// Example: map {a:false, b:true, z:true} with messages [a, b, c]. z is pruned, a is
        /// skipped, b is kept, and c is added as true and kept. That gives [b, c] in input order,
        /// with the map now {a:false, b:true, c:true}.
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
                        if (isShow)
                            isAdd = true;
                    }

                }
                else
                {
                    // A null Uid makes the ContainsKey above throw ArgumentNullException. A
                    // duplicate message later in the list finds this new true entry, so both
                    // copies are returned.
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
        /// Upserts in place. Since the dictionary instance is not replaced, no MessagesStatus
        /// notification fires.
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
        /// Marks each listed message hidden. A hidden message that later disappears from the
        /// incoming list is pruned, so if it returns it is treated as new and shown again.
        /// </summary>
        public void AddIgnoreMessages(List<MessageToUserM> messages)
        {
            messages.ForEach(x => AddIgnoreMessage(x,false));
        }
    }
}
