/*
 * Reads a path stored in a small text file under the user's local application data folder, in a
 * subfolder chosen from a version string. GetTmessengerPath builds the file's location with
 * GetLicHelperPath. ReadFileContent returns the file's trimmed non-blank lines, and only the first
 * of these is used.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using JALVORO;
using TCADCATCOM;

namespace JALVORO
{
public static class MsgHelper
{
    public static void SendClientMsg(string msg)
    {
    }

    public static string GetTmessengerPath(string version)
    {
        // Location is LocalApplicationData, then CU.ZE, then the folder for the version, then a
        // file name read from resources.
        FileInfo fileInfo = new FileInfo(Path.Combine(Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), CU.ZE), GetLicHelperPath(version)), ResourceDecryption.PayloadLoader.DecryptResourceString(1767)));
        if (!fileInfo.Exists)
        {
            // A missing file gives null, and so does a file with no non-blank lines.
            return null;
        }
        List<string> list = ReadFileContent(fileInfo.FullName);
        if (list.Count > 0)
        {
            return list[0];
        }
        return null;
    }

    private static string GetLicHelperPath(string version)
    {
        string result = version;
        // A non-numeric version parses to -1 and takes the default branch. For example, "2022"
        // maps to CU.ZF, while "2025" or "abc" is used unchanged as the folder name.
        switch (int.TryParse(version, out var result2) ? result2 : -1)
        {
            case 2019:
                result = CU.ZA;
                break;
            case 2020:
                result = CU.ZC;
                break;
            case 2021:
                result = CU.ZD;
                break;
            case 2022:
                result = CU.ZF;
                break;
            case 2023:
                result = CU.ZG;
                break;
            case 2024:
                result = CU.ZH;
                break;
            default:
                result = version;
                break;
        }
        return result;
    }

    private static List<string> ReadFileContent(string path)
    {
        using StreamReader streamReader = new StreamReader(path, Encoding.UTF8);
        List<string> list = new List<string>();
        string text;
        while ((text = streamReader.ReadLine()) != null)
        {
            // Whitespace-only lines are skipped, and kept lines are stored trimmed, so "  abc  "
            // becomes "abc".
            if (!string.IsNullOrEmpty(text.Trim()))
            {
                list.Add(text.Trim());
            }
        }
        return list;
    }
}
}
