/*
 * Stores the app's release date and keeps only the messages modified strictly after it. SetDefault
 * assigns the built-in date through the property, so that change notifies.
 */
using System;
using System.Collections.Generic;

namespace EVREDOR.COM.PL.Models
{
    public class AppVersionM : BaseM
    {
        private DateTime _RealeseDate;

        public DateTime RealeseDate
        {
            get { return _RealeseDate; }
            set {
                if (_RealeseDate != value)
                {
                    _RealeseDate = value;
                    Notify("RealeseDate");
                }
            }
        }

        public AppVersionM()
        {
            CommandsInitialization();
        }

        private void CommandsInitialization()
        {
        }

        public void SetDefault()
        {
           RealeseDate = new DateTime(2020, 5, 1);
        }
        public List<MessageToUserM> FilterByAppVersion(List<MessageToUserM> messages)
        {
            List<MessageToUserM> filtered = new List<MessageToUserM>();
            foreach (var message in messages)
            {
                DateTime modified = message.ModifiedDateAndTime;
                // A message modified exactly at the release instant is dropped. DateTime
                // comparison uses ticks only and ignores Kind, so UTC and local values are
                // compared as raw clock readings.
                if (this.RealeseDate < modified)
                {
                    filtered.Add(message);
                }
            }
            return filtered;
        }

    }
}
