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

    public enum BuiltInParameter
    {
        INVALID = -1,
        ALL_MODEL_TYPE_NAME = -1002002,
        ALL_MODEL_FAMILY_NAME = -1002003,
        ALL_MODEL_MARK = -1001203,
        ALL_MODEL_DESCRIPTION = -1002001,
        ELEM_FAMILY_PARAM = -1002052,
        ELEM_TYPE_PARAM = -1002051,
        ELEM_FAMILY_AND_TYPE_PARAM = -1002050,
    }

    public class Definition
    {
        public Definition(string name) { Name = name; }
        public string Name { get; }
    }

    public class Parameter
    {
        private object _value;

        public Parameter(string name, StorageType storageType, object value = null, bool isReadOnly = false)
        {
            Definition = new Definition(name);
            StorageType = storageType;
            _value = value;
            IsReadOnly = isReadOnly;
        }

        public Definition Definition { get; }
        public StorageType StorageType { get; }
        public bool IsReadOnly { get; set; }
        public bool IsShared => GUID != Guid.Empty;
        public Guid GUID { get; set; } = Guid.Empty;
        public BuiltInParameter BuiltInParameter { get; set; } = BuiltInParameter.INVALID;
        public bool HasValue => _value != null;
        public Element Element { get; internal set; }
        public ElementId Id => new ElementId((long)Definition.Name.GetHashCode());

        public string AsString() => StorageType == StorageType.String ? (string)_value : null;
        public int AsInteger() => _value is int i ? i : 0;
        public double AsDouble() => _value is double d ? d : 0.0;
        public ElementId AsElementId() => _value as ElementId ?? ElementId.InvalidElementId;

        public string AsValueString()
        {
            switch (_value)
            {
                case null: return null;
                case double d: return d.ToString(CultureInfo.InvariantCulture);
                default: return _value.ToString();
            }
        }

        public bool Set(string value) => Store(StorageType.String, value);
        public bool Set(int value) => Store(StorageType.Integer, value);
        public bool Set(double value) => Store(StorageType.Double, value);
        public bool Set(ElementId value) => Store(StorageType.ElementId, value);

        public bool SetValueString(string value)
        {
            if (StorageType == StorageType.Double && double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out double d))
                return Set(d);
            if (StorageType == StorageType.Integer && int.TryParse(value, out int i))
                return Set(i);
            return false;
        }

        private bool Store(StorageType type, object value)
        {
            if (IsReadOnly)
                throw new InvalidOperationException("The parameter is read-only.");
            if (type != StorageType)
                throw new InvalidOperationException("The parameter's storage type is " + StorageType + ".");
            Element?.Document?.CheckModifiable();
            _value = value;
            return true;
        }

        internal Parameter Copy()
        {
            return new Parameter(Definition.Name, StorageType, _value, IsReadOnly) { GUID = GUID, BuiltInParameter = BuiltInParameter };
        }
    }

    public class ParameterSet : IEnumerable<Parameter>
    {
        private readonly List<Parameter> _items;
        internal ParameterSet(List<Parameter> items) { _items = items; }
        public int Size => _items.Count;
        public bool IsEmpty => _items.Count == 0;
        public IEnumerator<Parameter> GetEnumerator() => _items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => _items.GetEnumerator();
    }
}
