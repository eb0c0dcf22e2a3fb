using JALVORO.DM;

namespace JALVORO.Common
{
    /// <summary>
    /// Hands settings from one view to another: a dialog leaves them here before it closes.
    /// </summary>
    public class TinySettingsTracker
    {
        public static TinySettingsTracker Instance { get; } = new TinySettingsTracker();

        /// <summary>
        /// The mapping settings picked last; null until a pick.
        /// </summary>
        public AppMapSettingsM TransMapSettings { get; set; }
    }
}
