/*
 * Extends the base project model with validation of its Scale value. Errors are reported per
 * property for binding, and as a message list for whole-object checks.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using ELLERIA.REV.AArea.App.Data.Validation;
using System;

namespace ELLERIA.REV.AArea.App.Data.Models
{
    [Serializable]
    public class ProjTelAvivModel : ProjBaseModel, System.ComponentModel.IDataErrorInfo
    {
        public ProjTelAvivModel() : base() { CommandsInitialization(); }

        private void CommandsInitialization() { }

        [XmlIgnoreAttribute]
        public string Error { get { return null; } }

        /// <summary>
        /// This indexer hides the base indexer. Only Scale is checked; any other name returns null,
        /// which means no error.
        /// </summary>
        new public string this[string columnName]
        {
            get
            {
                string result = null;
                switch (columnName)
                {
                    case nameof(Scale): result = Validations.Scale(Scale); break;
                    default: break;
                }
                return result;
            }
        }

        /// <summary>
        /// An empty list means the model is valid. Each failure message wraps the text returned by
        /// Validations.Scale.
        /// </summary>
        public List<string> IsValid()
        {
            var result = new List<string>();

            var temp = Validations.Scale(Scale);
            if (temp != null)
                result.Add($"Invalid Scale value! {temp}");

            return result;
        }

        new public Dictionary<string, string> GetPropAsDic()
        {
            return new Dictionary<string, string>
            {
                 { "Scale", Scale },
            };
        }
    }
}
