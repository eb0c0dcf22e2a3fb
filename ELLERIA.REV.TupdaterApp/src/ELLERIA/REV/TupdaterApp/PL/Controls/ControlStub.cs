/*
 * Declares an empty internal class in the controls namespace.
 */
namespace ELLERIA.REV.TupdaterApp.PL.Controls
{
    class ControlStub
    {
    }
}
