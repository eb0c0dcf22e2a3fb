using System.Windows.Forms;

namespace EVREDOR.COM.PL.Services
{
    /// <summary>
    /// Dialog Service 
    /// use to show messages or as input interface for user
    /// </summary>
    public static class DlgSrv
    {
        #region Constants
        /// <summary>
        /// Title shown on every dialog box.
        /// </summary>
        private const string DLG_TITLE = "TeamCAD";
        #endregion

        /// <summary>
        /// Shows a MessageBox
        /// </summary>
        /// <param name="msg"> a message </param>
        public static void ShowMessage(string msg)
        {
            // The result is not used; the call only blocks until the box is closed.
            System.Windows.Forms.DialogResult result = 
                System.Windows.Forms.MessageBox.Show(msg, DLG_TITLE);
        }

        /// <summary>
        /// Shows a MessageBox
        /// with a question (Yes/No)
        /// </summary>
        /// <param name="question"> user question </param>
        public static bool ShowYesNoDialog(string question)
        {
            bool ansY = false;
            // Any result other than Yes returns false.
            DialogResult dlgRslt = MessageBox.Show(question, DLG_TITLE, System.Windows.Forms.MessageBoxButtons.YesNo);
            if (dlgRslt == DialogResult.Yes)
                ansY = true;
            else
                ansY = false;
            return ansY;
        }
    }
}
