/*
 * Contract for showing a license problem to the user with a given message and title.
 */
namespace RENTERIX.SL
{
    public interface ILicenseIssueSrv
    {
        void ShowLicenseIssueView(string message, string title);
    }
}
