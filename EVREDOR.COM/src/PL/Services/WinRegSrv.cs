/*
 * Stores the six AppClientM fields as string values under one subkey of HKEY_CURRENT_USER, through
 * one lazily created shared instance. SaveAppClient writes each field with SetValue, which deletes
 * the value name when the field is null or empty. LoadAppClient reads fields back with GetValue,
 * which returns an empty string for anything missing or unreadable, and generates a new uid when
 * none is stored. That uid is persisted only when SaveAppClient later runs.
 */
using Microsoft.Win32;
using System;
using System.Windows;

namespace EVREDOR.COM.PL.Services
{
    public class WinRegSrv
    {
        /// <summary>
        /// These are value names under the subkey. Renaming one leaves data saved under the old
        /// name unread.
        /// </summary>
        public const string USER_UID = "uid";
        public const string USER_EMAIL = "email";
        public const string USER_COMPANY_NAME = "company name";
        public const string USER_PHONE = "phone";
        public const string USER_FIRST_NAME = "first name";
        public const string USER_LAST_NAME = "last name";

        /// <summary>
        /// The path is relative to HKEY_CURRENT_USER, so each Windows user has separate values.
        /// </summary>
        private string _subkey = "SOFTWARE\\LorriTo";

        // Thread safeton Singleton design pattern.
        private static volatile WinRegSrv instance;
        private static object syncRoot = new Object();
        public static WinRegSrv Instance
        {
            get
            {
                // The lock is taken on every access, so two threads can never each create an
                // instance.
                lock (syncRoot)
                {
                    if (instance == null)
                    {
                        instance = new WinRegSrv();
                    }
                }
                return instance;
            }
        }
        private WinRegSrv() { }
        public void SaveAppClient(PL.Models.AppClientM model)
        {
            SetValue(USER_UID, model.ClientUid);
            SetValue(USER_EMAIL, model.ClientEmail);
            SetValue(USER_COMPANY_NAME, model.CompanyName);
            SetValue(USER_PHONE, model.Phone);
            SetValue(USER_FIRST_NAME, model.FirstName);
            SetValue(USER_LAST_NAME, model.LastName);
        }
        public PL.Models.AppClientM LoadAppClient()
        {
            var model = new PL.Models.AppClientM();
            model.ClientUid = GetValue(USER_UID);
            // Until a save happens, each load without a stored uid yields a different GUID.
            if(String.IsNullOrEmpty(model.ClientUid))
                model.ClientUid = Guid.NewGuid().ToString();
            model.ClientEmail = GetValue(USER_EMAIL);
            model.CompanyName = GetValue(USER_COMPANY_NAME);
            model.Phone = GetValue(USER_PHONE);
            model.FirstName = GetValue(USER_FIRST_NAME);
            model.LastName = GetValue(USER_LAST_NAME);
            return model;
        }

        public void SetValue(string key, string value)
        {
            // CreateSubKey opens the key for writing or creates it. Unlike GetValue, failures here
            // such as access denied propagate to the caller.
            using (RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(_subkey))
            {
                // A null or empty value removes the value stored earlier under that name, so a
                // cleared field loads back empty.
                if(!String.IsNullOrEmpty(value))
                    registryKey.SetValue(key, value);
                else
                    registryKey.DeleteValue(key, false);
            }
        }

        /// <summary>
        /// OpenSubKey opens read-only and returns null when the key is absent. A missing value name
        /// makes GetValue return null, and the ToString call then throws. The catch swallows that
        /// and any other exception, so the result is String.Empty.
        /// </summary>
        public string GetValue(string key)
        {
            var value = String.Empty;
            try
            {
                using (RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(_subkey))
                {
                    if (registryKey != null)
                        value = registryKey.GetValue(key).ToString();
                }
            }
            catch(Exception)
            {

            }
            return value;
        }
    }
}
