// Stand-in of the obfuscator's resource reader. The strings it hands out are hidden in a payload
// that is not in the repo; this decodes nothing and returns a neutral placeholder made from the id.
namespace ResourceDecryption
{
    public static class PayloadLoader
    {
        public static string DecryptResourceString(int id)
        {
            return "res" + id;
        }
    }
}
