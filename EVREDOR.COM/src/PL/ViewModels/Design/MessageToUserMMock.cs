/*
 * Defines a message data object with fields for identity, title, content, timestamps, public flag,
 * view count, link and direction. Each property raises Notify with its own name only when its
 * value changes. The parameterless constructor fills in sample values and gives each instance a
 * fresh Uid.
 */
using System;
using EVREDOR.COM.PL.Models;

namespace EVREDOR.COM.PL.ViewModels.Design
{
    /// <summary>
    /// Notify comes from BaseM. The names passed to it must match the property names, or bindings
    /// will not see the change.
    /// </summary>
    public class MessageToUserMMock : BaseM
    {

        private int _Id = 0;
        private string _Uid = string.Empty;
        private string _Title = string.Empty;
        private string _Content = string.Empty;
        /// <summary>
        /// DateTime.Now gives local time. It is read separately for each timestamp, so the two
        /// timestamps may differ by a few ticks.
        /// </summary>
        private DateTime _CreatedDateAndTime = DateTime.Now;
        private DateTime _ModifiedDateAndTime = DateTime.Now;
        private Boolean _IsPublic = false;
        private int _ViewsCount = 0;
        private string _LinkText = string.Empty;
        private string _LinkUri = string.Empty;
        private Boolean _IsLTR = false;

        /// <summary>
        /// The setter compares first, so assigning the current value raises no notification.
        /// </summary>
        public int Id
        {
            get { return _Id; }
            set
            {
                if (_Id != value)
                {
                    _Id = value;
                    Notify("Id");
                }
            }
        }
        public string Uid
        {
            get { return _Uid; }
            set
            {
                if (_Uid != value)
                {
                    _Uid = value;
                    Notify("Uid");
                }
            }
        }
        public string Title
        {
            get { return _Title; }
            set
            {
                if (_Title != value)
                {
                    _Title = value;
                    Notify("Title");
                }
            }
        }
        public string Content
        {
            get { return _Content; }
            set
            {
                if (_Content != value)
                {
                    _Content = value;
                    Notify("Content");
                }
            }
        }
        public DateTime CreatedDateAndTime
        {
            get { return _CreatedDateAndTime; }
            set
            {
                if (_CreatedDateAndTime != value)
                {
                    _CreatedDateAndTime = value;
                    Notify("CreatedDateAndTime");
                }
            }
        }
        /// <summary>
        /// This is the timestamp that HomeVMMock's filters sort by, newest first.
        /// </summary>
        public DateTime ModifiedDateAndTime
        {
            get { return _ModifiedDateAndTime; }
            set
            {
                if (_ModifiedDateAndTime != value)
                {
                    _ModifiedDateAndTime = value;
                    Notify("ModifiedDateAndTime");
                }
            }
        }
        public Boolean IsPublic
        {
            get { return _IsPublic; }
            set
            {
                if (_IsPublic != value)
                {
                    _IsPublic = value;
                    Notify("IsPublic");
                }
            }
        }
        public int ViewsCount
        {
            get { return _ViewsCount; }
            set
            {
                if (_ViewsCount != value)
                {
                    _ViewsCount = value;
                    Notify("ViewsCount");
                }
            }
        }
        public string LinkText
        {
            get { return _LinkText; }
            set
            {
                if (_LinkText != value)
                {
                    _LinkText = value;
                    Notify("LinkText");
                }
            }
        }
        public string LinkUri
        {
            get { return _LinkUri; }
            set
            {
                if (_LinkUri != value)
                {
                    _LinkUri = value;
                    Notify("LinkUri");
                }
            }
        }
        public Boolean IsLTR
        {
            get { return _IsLTR; }
            set
            {
                if (_IsLTR != value)
                {
                    _IsLTR = value;
                    Notify("IsLTR");
                }
            }
        }

        ///-------- for mocup ------------ ///
        public MessageToUserMMock()
        {
            CommandsInitialization();
            // Both timestamps are set again here, replacing the values from the field initializers
            // with new reads of the clock.
            CreatedDateAndTime = DateTime.Now;
            ModifiedDateAndTime = DateTime.Now;
            Id = 999;
            // A new GUID is used for each instance, so two samples never share a Uid.
            Uid = Guid.NewGuid().ToString();
            IsPublic = true; 
            ViewsCount = 2;
            IsLTR = false;
            LinkText = "Click Here";
            LinkUri = @"www.vendor-site.example";
            Title = "Test Message";
            Content = "נראה לי עובד";
        }

        private void CommandsInitialization()
        {
        }
    }
}
