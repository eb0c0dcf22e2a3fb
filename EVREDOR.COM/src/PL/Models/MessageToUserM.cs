/*
 * Represents a message for the user: ids, title and body, creation and modification times, a link,
 * a view count and flags. Each property notifies through BaseM only when its value actually
 * changes. Uid is the key under which AppSettingsM and AppStatusM record show or hide state, and
 * ModifiedDateAndTime is what AppVersionM compares with the release date.
 */
using System;

namespace EVREDOR.COM.PL.Models
{
    public class MessageToUserM : BaseM
    {
        /// <summary>
        /// Only Uid, never this numeric Id, is used as the key in the show/hide maps.
        /// </summary>
        private int _Id;
        private string _Uid;
        private string _Title;
        private string _Content;

        private DateTime _CreatedDateAndTime;
        /// <summary>
        /// An unset value stays DateTime.MinValue, which is earlier than any release date, so
        /// AppVersionM drops such a message.
        /// </summary>
        private DateTime _ModifiedDateAndTime;

        private bool _IsPublic;
        private int _ViewsCount;
        private string _LinkText;
        private string _LinkUri;
        private bool _IsLTR;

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
                // Changing Uid does not update the show/hide maps. The entry under the old uid
                // remains until pruning finds no message with it.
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
            set {
                // DateTime != compares ticks only, so changing Kind while keeping the ticks raises
                // no notification.
                if (_CreatedDateAndTime != value)
                {
                    _CreatedDateAndTime = value;
                    Notify("CreatedDateAndTime");
                }
            }
        }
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
        public bool IsPublic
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
        /// <summary>
        /// No range check is made, so negative counts are stored as given.
        /// </summary>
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
        /// <summary>
        /// Stored as a plain string; nothing here checks that it parses as a URI.
        /// </summary>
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
        public bool IsLTR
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


        /// <summary>
        /// The creating thread's dispatcher is captured by BaseM before this body runs.
        /// </summary>
        public MessageToUserM()
        {
            CommandsInitialization();
        }

        private void CommandsInitialization()
        {

        }

    }
}
