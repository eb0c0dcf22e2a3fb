/*
 * Combines a client and its app status into one object holding the client ID, three status flags
 * and a list of message statuses.
 */
using System;
using System.Collections.Generic;

namespace EVREDOR.COM.PL.Models
{
    public class ClientDataM
    {
        /// <summary>
        /// Each key/value pair of appStatus.MessagesStatus becomes one MessageStatusM, in
        /// enumeration order; a null appClient or appStatus throws.
        /// </summary>
        public ClientDataM(AppClientM appClient, AppStatusM appStatus)
        {
            ClientUid = appClient.ClientUid;
            IsIgnoreFutureMsg = appStatus.IsIgnoreFutureMsg;
            IsCollectUsageData = appStatus.IsCollectUsageData;
            IsFirstUse = appStatus.IsFirstUse;
            MessagesStatus = new List<MessageStatusM>();
            foreach (KeyValuePair<String, Boolean> msgStatus in appStatus.MessagesStatus)
            {
                MessagesStatus.Add(new MessageStatusM(msgStatus.Key, msgStatus.Value));
            }
        }

        public string ClientUid { get; set; }
        public List<MessageStatusM> MessagesStatus { get; set; }
        public bool IsIgnoreFutureMsg { get; set; }
        public bool IsCollectUsageData { get; set; }
        public bool IsFirstUse { get; set; }
        

    }
}
