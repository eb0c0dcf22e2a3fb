using RENTERIX.PL.ViewModels;
using RENTERIX.PL.Views;

namespace RENTERIX.SL
{
    /// <summary>
    /// Shows the licence view as a dialog with the message and title, and waits until it closes.
    /// </summary>
    public class LicenseIssueSrv : ILicenseIssueSrv
    {
        public void ShowLicenseIssueView(string message, string title)
        {
            LicenseIssueView view = new LicenseIssueView();
            LicenseIssueVM vm = (LicenseIssueVM)view.DataContext;
            vm.Message = message;
            vm.ShowDialog(view, title);
        }
    }
}
