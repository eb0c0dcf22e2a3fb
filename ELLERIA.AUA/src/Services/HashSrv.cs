using System.Security.Cryptography;
using ELLERIA.AUA.Core.Models;

namespace ELLERIA.AUA.Services
{
    /// <summary>
    /// Class used for File Hash computation
    /// </summary>
    public class HashSrv : IHashSrv
    {
        #region SINGLETON implementation
        private static IHashSrv instance = null;
        private static readonly object padlock = new object();

        private HashSrv()
        {
        }

        /// <summary>
        /// By calling the get property
        /// we create if does not exist,
        /// or return if exists the HashSrv
        /// instance of the singleton
        /// </summary>
        public static IHashSrv Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (padlock)
                    {
                        if (instance == null)
                        {
                            instance = new HashSrv();
                        }
                    }
                }

                return instance;
            }
        }
        #endregion

        /// <summary>
        /// Compares a certain file checksum with another
        /// given as a StringBuilder
        /// </summary>
        /// <param name="fileFullName">
        /// The path of the file
        /// </param>
        /// <param name="checkSum">
        /// The checksum converted as String to compare
        /// </param>
        /// <returns>
        /// True if the SHA1 and MD5 checksums are the same, and false
        /// if the SHA1 or MD5 checksums are different
        /// </returns>
        public bool CompareFileCheckSum(string fileFullName, CheckSum checkSum)
        {
            bool result = false;

            string computedCheckSumMD5 = "";
            string computedCheckSumSHA1 = "";

            // The file is opened and read twice, once for each algorithm. OpenRead throws if the
            // file is missing or locked.
            using (var md5 = MD5.Create())
            {
                using (var stream = System.IO.File.OpenRead(fileFullName))
                {
                    byte[] hash = md5.ComputeHash(stream);

                    // The hash is turned into lowercase hex without dashes; for example, bytes
                    // 0A-FF become "0aff". The string comparison is case-sensitive, so the
                    // checksum values supplied must also be lowercase hex.
                    computedCheckSumMD5 = System.BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant();
                }
            }

            using (var sha1 = SHA1.Create())
            {
                using (var stream = System.IO.File.OpenRead(fileFullName))
                {
                    byte[] hash = sha1.ComputeHash(stream);

                    computedCheckSumSHA1 = System.BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant();
                }
            }

            // Comparing with the given checksum from Server along with the computed one
            if ((computedCheckSumMD5 == checkSum.MD5) && (computedCheckSumSHA1 == checkSum.SHA1))
            {
                result = true;
            }

            return result;
        }
    }
}
