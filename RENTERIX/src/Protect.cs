/*
 * Internal wrapper that forwards licence checks and the registration form to Protection;
 * IsCanExecute ignores its argument.
 */
using System.CodeDom.Compiler;
using TCADPROGLIB;

namespace RENTERIX
{
    internal class Protect
    {
        internal static bool IsCanExecute(string presendClientMsg) => Protection.GetLicense();

        internal static bool ShowRegistrationForm()
        {
            return Protection.ShowRegistrationForm();
        }
    }
}
