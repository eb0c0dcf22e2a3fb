/*
 * Declares a message service contract that converts MessageToUser records into MessageToUserM
 * models, checks whether the server is online, records a view by message id, and asynchronously
 * fetches all messages, public messages, or one message for a user.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using EVREDOR.COM.BL;
using EVREDOR.COM.PL.Models;

namespace EVREDOR.COM.PL.Services
{
    public interface IMsg2UserSrv
    {
        List<MessageToUserM> GetMessagesModels(List<MessageToUser> messages);
        MessageToUserM GetMessageModel(MessageToUser message);
        bool IsServerOnLine();
        Task<bool> UpdateMessageViews(int msgId);
        Task<List<MessageToUserM>> GetAllMessagesAsync();
        Task<List<MessageToUserM>> GetPublicMessagesAsync();
        Task<MessageToUser> GetMessage(string appUserId, string msgId);
    }

}
