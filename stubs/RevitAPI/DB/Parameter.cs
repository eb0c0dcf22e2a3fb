// Stand-in of the host program (Revit) API: parameters of elements, kept in memory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace Autodesk.Revit.DB
{
    public enum StorageType
    {
        None = 0,
        Integer = 1,
        Double = 2,
        String = 3,
        ElementId = 4,
    }

    public class Definition
    {
        public Definition(string name) { Name = name; }
        public string Name { get; }
    }

    public class Parameter
    {
        private readonly object _value;

        public Parameter(string name, StorageType storageType, object value = null)
        {
            Definition = new Definition(name);
            StorageType = storageType;
            _value = value;
        }

        public Definition Definition { get; }
        public StorageType StorageType { get; }

        public string AsString() => StorageType == StorageType.String ? (string)_value : null;

        /// <summary>
        /// This gives the raw value, unlike Revit, which formats it in the document's display
        /// units.
        /// </summary>
        public string AsValueString()
        {
            switch (_value)
            {
                case null: return null;
                case double d: return d.ToString(CultureInfo.InvariantCulture);
                default: return _value.ToString();
            }
        }

        internal Parameter Copy() => new Parameter(Definition.Name, StorageType, _value);
    }

    public class ParameterSet : IEnumerable<Parameter>
    {
        private readonly List<Parameter> _items;
        internal ParameterSet(List<Parameter> items) { _items = items; }
        public IEnumerator<Parameter> GetEnumerator() => _items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => _items.GetEnumerator();
    }
}
