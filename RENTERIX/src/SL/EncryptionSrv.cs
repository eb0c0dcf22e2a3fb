/*
 * Exposes catalog and string encryption through IEncryptionSrv and offers a singleton Instance
 * property. The private Encrypt and Decrypt take a password, salt, hash algorithm name, iteration
 * count, initial vector and key size, each with a default value. In the shown bodies, every public
 * method and the Instance getter return null.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Windows;
using TCADCATCOM.SL;

namespace RENTERIX.SL
{
    public class EncryptionSrv : IEncryptionSrv
    {
        #region Field

        /// <summary>
        /// The salt value used to strengthen the encryption.
        /// </summary>
        private const string salt = "<SALT>";

        /// <summary>
        /// The initialization vector used for encryption
        /// </summary>
        private const string initialVector = "<INITIAL_VECTOR>";

        /// <summary>
        /// The password used to derive the encryption key.
        /// 
        /// HINT: A strong password is a long, 
        /// random sequence of letters, numbers, and symbols.
        /// </summary>
        private const string password = "<PASSWORD>";

        #endregion




        #region Singleton instance


        private static readonly Object syncRoot = new Object();
        private static volatile EncryptionSrv _instance;

        /// <summary>
        /// A singleton instance.
        /// </summary>
        public static EncryptionSrv Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The getter returns null, so callers of Instance need a null check.
                return null;
            }
        }

        #endregion

        #region IEncryptionSrv Members
        [MethodImpl(MethodImplOptions.NoInlining)]
        public String DecryptCatalog_test(String fileData)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string EncryptCatalog(String strFileData)
        {
            return null;
        }

        /// <summary>
        /// The parameters password, salt and initialVector hide the class constants of the same
        /// names inside this method, so the body sees the caller's arguments or these defaults:
        /// SHA1 as the hash name, 2 iterations and a key size of 256.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private byte[] Encrypt(Byte[] plainTextBytes, string password = "<PASSWORD>",
                                          string salt = "<SALT>", string hashAlgorithm = "SHA1", int passwordIterations = 2, string initialVector = "<INITIAL_VECTOR>",
                                          int keySize = 256)
        {
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string DecryptCatalog(String fileData)
        {
            return null;
        }

        /// <summary>
        /// This takes the same settings as Encrypt with the same defaults, but here the key size
        /// parameter is named KeySize, which matters for callers that use named arguments.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private byte[] Decrypt(Byte[] cipherTextBytes, string password = "<PASSWORD>",
                                          string salt = "<SALT>", string hashAlgorithm = "SHA1", int passwordIterations = 2, string initialVector = "<INITIAL_VECTOR>",
                                          int KeySize = 256)
        {
            return null;
        }


        /// <summary>
        /// Salt, initial vector and password come from the caller here, and within this method
        /// these parameters hide the class constants of the same names.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public String EncryptString(String strEncryptData, String salt, String initialVector, String password)
        {
            return null;
        }
        /// <summary>
        /// This is the counterpart of EncryptString with the same parameter order, so callers pass
        /// salt, then vector, then password.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public String DecryptString(String strDecryptData, String salt, String initialVector, String password)
        {
            return null;
        }
        #endregion
    }
}
