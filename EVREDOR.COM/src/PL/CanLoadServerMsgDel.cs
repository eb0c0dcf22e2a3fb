/*
 * Declares a parameterless callback that returns a yes-or-no answer.
 */
namespace EVREDOR.COM.PL
{
    public delegate bool CanLoadServerMsgDel();
}
