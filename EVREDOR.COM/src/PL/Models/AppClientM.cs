/*
 * Holds a client's uid and contact details as bindable string properties. Each setter raises
 * PropertyChanged through BaseM.Notify only when the value differs. WinRegSrv builds instances
 * from registry values in LoadAppClient and writes them back field by field in SaveAppClient.
 */
using System;
using System.Windows;

namespace EVREDOR.COM.PL.Models
{
    public class AppClientM : BaseM
    {
        private string _ClientUid;
        private string _ClientEmail;
        private string _CompanyName;
        private string _Phone;
        private string _FirstName;
        private string _LastName;

        public string ClientUid { get { return _ClientUid; }
            set {
                // String != compares contents ordinally, so assigning an equal string raises
                // nothing, while null and "" count as different values and do notify.
                if (_ClientUid != value)
                {
                    _ClientUid = value;
                    Notify("ClientUid");
                }
            }
        }

        public string ClientEmail
        {
            get { return _ClientEmail; }
            set
            {
                if (_ClientEmail != value)
                {
                    _ClientEmail = value;
                    Notify("ClientEmail");
                }
            }
        }

        public string CompanyName
        {
            get { return _CompanyName; }
            set
            {
                if (_CompanyName != value)
                {
                    _CompanyName = value;
                    Notify("CompanyName");
                }
            }
        }
        public string Phone
        {
            get { return _Phone; }
            set
            {
                if (_Phone != value)
                {
                    _Phone = value;
                    Notify("Phone");
                }
            }
        }
        public string FirstName
        {
            get { return _FirstName; }
            set
            {
                if (_FirstName != value)
                {
                    _FirstName = value;
                    Notify("FirstName");
                }
            }
        }
        public string LastName
        {
            get { return _LastName; }
            set
            {
                if (_LastName != value)
                {
                    _LastName = value;
                    Notify("LastName");
                }
            }
        }




        /// <summary>
        /// BaseM's parameterless constructor runs first and captures the dispatcher of the thread
        /// creating this model.
        /// </summary>
        public AppClientM()
        {
            CommandsInitialization();
        }

        /// <summary>
        /// Writes the backing fields directly, so neither the new uid nor the cleared email raises
        /// PropertyChanged, and bound views are not told of the change. Company, phone and names
        /// keep whatever they held.
        /// </summary>
        public void SetDefault()
        {
            // Guid.ToString() gives the 36-character hyphenated form, the same shape WinRegSrv
            // generates when no uid is stored.
            _ClientUid = Guid.NewGuid().ToString();
            _ClientEmail = null;
        }
        private void CommandsInitialization()
        {
        }
    }
}
