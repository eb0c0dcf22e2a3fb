/*
 * Declares an empty internal class in the converters namespace.
 */
namespace ELLERIA.REV.TupdaterApp.PL.Converters
{
    class ConverterStub
    {
    }
}
