/*
 * Pairs a message ID with a boolean status; ClientDataM creates one for each message status pair.
 */
namespace EVREDOR.COM.PL.Models
{
    public class MessageStatusM
    {
        public MessageStatusM(string uid, bool status)
        {
            MsgUid = uid;
            MsgStatus = status;
        }
        public string MsgUid { get; set; }
        public bool MsgStatus { get; set; }
    }
}
