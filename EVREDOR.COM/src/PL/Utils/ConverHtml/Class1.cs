/*
 * Declares an empty internal class with no fields or methods.
 */
namespace EVREDOR.COM.PL.Utils.ConverHtml
{
    class Class1
    {
    }
}
