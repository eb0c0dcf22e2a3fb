using System.Collections.Generic;
using System.IO;

namespace ELLERIA.MT.WpfFramework.SysUtils
{
    public class DirAndFiles
    {
        /// <summary>
        /// 获取顶级文件夹
        /// </summary>
        /// <param name="rootPath"></param>
        /// <param name="searchPattFiles"></param>
        /// <param name="includeEmpty"></param>
        /// <returns></returns>
        public static List<DirectoryInfo> GetTopDirs(string rootPath, string searchPattFiles = "*", bool includeEmpty = false)
        {
            var rootDir = new DirectoryInfo(rootPath);
            var subDirs = rootDir.GetDirectories();

            // With includeEmpty true, every direct subfolder is returned unchecked. With false, a
            // root without subfolders returns itself. Otherwise the root is listed if it has
            // matching files, and each subfolder if it has matching files or any subfolder.
            if (includeEmpty)
                return new List<DirectoryInfo>(subDirs);

            if (subDirs.Length == 0)
                return new List<DirectoryInfo>() { new DirectoryInfo(rootPath) };

            var dirs = new List<DirectoryInfo>();


            if ((rootDir.GetFiles(searchPattFiles).Length > 0))
                dirs.Add(new DirectoryInfo(rootPath));

            foreach (var dir in subDirs)
                if (dir.GetFiles(searchPattFiles).Length > 0 || dir.GetDirectories().Length > 0)//每个子文件夹没有文件，可能还有子文件夹
                    dirs.Add(dir);                                                              // 子文件夹只有文件夹
            return dirs;
        }

        public static List<FileInfo> GetTopFiles(string rootPath, string searchPattFiles = "*")
        {
            var rootDir = new DirectoryInfo(rootPath);
            return new List<FileInfo>(rootDir.GetFiles(searchPattFiles));
        }
    }
}
