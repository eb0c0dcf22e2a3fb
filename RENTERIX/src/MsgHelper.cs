/*
 * Static helpers marked NoInlining, so each one stays a separate call. As shown, SendClientMsg
 * does nothing with its message and the path and file readers return null for any input, so
 * callers must handle null.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;

namespace RENTERIX
{
    public static class MsgHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SendClientMsg(string msg)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetTmessengerPath(string version)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetLicHelperPath(string version)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static List<string> ReadFileContent(string path)
        {
            return null;
        }
    }
}
