/*
 * Satisfies ILicenseIssueSrv; its license-issue call ignores both arguments and does nothing.
 */
namespace RENTERIX.SL
{
    public class LicenseIssueSrv : ILicenseIssueSrv
    {
        public void ShowLicenseIssueView(string message, string title)
        {
        }
    }
}
