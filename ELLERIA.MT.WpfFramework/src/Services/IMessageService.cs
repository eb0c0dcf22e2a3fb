namespace ELLERIA.MT.WpfFramework.Services
{
    /// <summary>
    /// 消息框服务：调用方提供实现，显示消息并返回用户的选择
    /// </summary>
    public interface IMessageService
    {
        /// <summary>
        /// The nullable result lets an implementation report no answer as well as yes or no.
        /// </summary>
        bool? Show(string message, MessageType type);
    }

    /// <summary>
    /// 消息类型
    /// </summary>
    public enum MessageType
    {
        Information,
        Warning,
        Error,
        Question
    }
}
