// Stand-in of the host program (Revit) API: extensible storage. Schemas live for the session;
// entities are kept per element by the stand-in's Element.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public enum AccessLevel
    {
        Public = 1,
        Vendor = 2,
        Application = 3,
    }

    public class Field
    {
        internal Field(Schema schema, string name, Type valueType, string documentation)
        {
            Schema = schema;
            FieldName = name;
            ValueType = valueType;
            Documentation = documentation;
        }

        public Schema Schema { get; }
        public string FieldName { get; }
        public Type ValueType { get; }
        public string Documentation { get; }
    }

    public class Schema
    {
        private static readonly Dictionary<Guid, Schema> _registry = new Dictionary<Guid, Schema>();
        private readonly List<Field> _fields = new List<Field>();

        internal Schema(SchemaBuilder builder)
        {
            GUID = builder.Guid;
            SchemaName = builder.Name;
            VendorId = builder.VendorId;
            Documentation = builder.Documentation;
            ReadAccessLevel = builder.ReadAccessLevel;
            WriteAccessLevel = builder.WriteAccessLevel;
            foreach (FieldBuilder f in builder.Fields)
                _fields.Add(new Field(this, f.Name, f.ValueType, f.Documentation));
        }

        public Guid GUID { get; }
        public string SchemaName { get; }
        public string VendorId { get; }
        public string Documentation { get; }
        public AccessLevel ReadAccessLevel { get; }
        public AccessLevel WriteAccessLevel { get; }
        public bool IsValidObject => true;

        public static Schema Lookup(Guid guid) => _registry.TryGetValue(guid, out Schema s) ? s : null;

        public static IList<Schema> ListSchemas() => _registry.Values.ToList();

        public IList<Field> ListFields() => _fields.ToList();

        public Field GetField(string fieldName) => _fields.FirstOrDefault(f => f.FieldName == fieldName);

        internal static Schema Register(SchemaBuilder builder)
        {
            if (_registry.ContainsKey(builder.Guid))
                throw new Exceptions.InvalidOperationException("A schema with this GUID already exists.");
            Schema schema = new Schema(builder);
            _registry[schema.GUID] = schema;
            return schema;
        }
    }

    public class FieldBuilder
    {
        internal FieldBuilder(string name, Type valueType)
        {
            Name = name;
            ValueType = valueType;
        }

        internal string Name { get; }
        internal Type ValueType { get; }
        internal string Documentation { get; private set; }

        public FieldBuilder SetDocumentation(string documentation)
        {
            Documentation = documentation;
            return this;
        }
    }

    public class SchemaBuilder
    {
        internal readonly List<FieldBuilder> Fields = new List<FieldBuilder>();

        public SchemaBuilder(Guid guid) { Guid = guid; }

        internal Guid Guid { get; }
        internal string Name { get; private set; }
        internal string VendorId { get; private set; }
        internal string Documentation { get; private set; }
        internal AccessLevel ReadAccessLevel { get; private set; } = AccessLevel.Public;
        internal AccessLevel WriteAccessLevel { get; private set; } = AccessLevel.Public;

        public SchemaBuilder SetSchemaName(string name) { Name = name; return this; }
        public SchemaBuilder SetVendorId(string vendorId) { VendorId = vendorId; return this; }
        public SchemaBuilder SetDocumentation(string documentation) { Documentation = documentation; return this; }
        public SchemaBuilder SetReadAccessLevel(AccessLevel level) { ReadAccessLevel = level; return this; }
        public SchemaBuilder SetWriteAccessLevel(AccessLevel level) { WriteAccessLevel = level; return this; }

        public FieldBuilder AddSimpleField(string fieldName, Type fieldType)
        {
            FieldBuilder field = new FieldBuilder(fieldName, fieldType);
            Fields.Add(field);
            return field;
        }

        /// <summary>
        /// This registers the schema even when no schema name is set, unlike Revit, which throws
        /// when the builder has none.
        /// </summary>
        public Schema Finish() => Schema.Register(this);
    }

    /// <summary>Stand-in: the values of one schema's fields on one element.</summary>
    public class Entity
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public Entity() { }

        public Entity(Schema schema) { Schema = schema; }

        public Entity(Guid guid) : this(Schema.Lookup(guid)) { }

        public Schema Schema { get; }

        public bool IsValid() => Schema != null;

        public T Get<T>(string fieldName) => Get<T>(FieldOf(fieldName));

        public T Get<T>(Field field)
        {
            return _values.TryGetValue(field.FieldName, out object value) ? (T)value : default;
        }

        public void Set<T>(string fieldName, T value) => Set(FieldOf(fieldName), value);

        /// <summary>
        /// Only the value type is checked, and no unit is asked for, unlike Revit, which requires a
        /// unit when setting double and XYZ fields.
        /// </summary>
        public void Set<T>(Field field, T value)
        {
            if (field.ValueType != typeof(T))
                throw new Exceptions.ArgumentException("The field's value type is " + field.ValueType.Name + ".");
            _values[field.FieldName] = value;
        }

        internal Entity Copy()
        {
            Entity copy = new Entity(Schema);
            foreach (KeyValuePair<string, object> v in _values)
                copy._values[v.Key] = v.Value;
            return copy;
        }

        private Field FieldOf(string fieldName)
        {
            if (!IsValid())
                throw new Exceptions.InvalidOperationException("The entity is not valid.");
            return Schema.GetField(fieldName) ?? throw new Exceptions.ArgumentException("No field " + fieldName + " in the schema.");
        }
    }
}
