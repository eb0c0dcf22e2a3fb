namespace ELLERIA.MT.WpfFramework.Services
{
    /// <summary>
    /// 消息框处理类
    /// </summary>
    public static class MessageServiceExtensions
    {
        /// <summary>
        /// 显示信息
        /// </summary>
        /// <param name="service"></param>
        /// <param name="message"></param>
        public static void ShowMessage(this IMessageService service, string message)
        {
            // The result of Show is discarded for the information, warning and error boxes.
            service.Show(message, MessageType.Information);
        }

        /// <summary>
        /// 显示警告
        /// </summary>
        /// <param name="service"></param>
        /// <param name="message"></param>
        public static void ShowWarning(this IMessageService service, string message)
        {
            service.Show(message, MessageType.Warning);
        }

        /// <summary>
        /// 显示错误
        /// </summary>
        /// <param name="service"></param>
        /// <param name="message"></param>
        public static void ShowError(this IMessageService service, string message)
        {
            service.Show(message, MessageType.Error);
        }
        /// <summary>
        /// 显示提问
        /// </summary>
        /// <param name="service"></param>
        /// <param name="message"></param>
        public static bool? ShowQuestion(this IMessageService service, string message)
        {
            // The service's nullable result is returned unchanged, so callers must handle null as
            // well as true and false.
            return service.Show(message, MessageType.Question);
        }
        /// <summary>
        /// 显示提问--是，否
        /// </summary>
        /// <param name="service"></param>
        /// <param name="message"></param>
        public static bool ShowYesNoQuestion(this IMessageService service, string message)
        {
            // Null and false both become false, so any result other than true counts as No.
            return service.Show(message, MessageType.Question) == true;
        }
    }
}
