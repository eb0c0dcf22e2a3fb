// Stand-in of the host program (Revit) API: an in-memory model of elements, ids, categories and
// parameters. Only the members that the suite's code calls are here.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace Autodesk.Revit.DB
{
    public class ElementId : IEquatable<ElementId>, IComparable<ElementId>
    {
        public static readonly ElementId InvalidElementId = new ElementId(-1L);

        public ElementId(long id) { Value = id; }
        public ElementId(int id) : this((long)id) { }
        public ElementId(BuiltInCategory category) : this((long)category) { }

        public long Value { get; }

        public bool Equals(ElementId other) => other is not null && other.Value == Value;
        public override bool Equals(object obj) => Equals(obj as ElementId);
        public override int GetHashCode() => Value.GetHashCode();
        public int CompareTo(ElementId other) => Value.CompareTo(other?.Value ?? long.MinValue);
        public override string ToString() => Value.ToString();
        public static bool operator ==(ElementId a, ElementId b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(ElementId a, ElementId b) => !(a == b);
    }

    public enum BuiltInCategory
    {
        INVALID = -1,
        OST_Walls = -2000011,
        OST_Doors = -2000023,
        OST_Furniture = -2000080,
    }

    public class Category
    {
        public Category(BuiltInCategory builtIn, string name)
        {
            BuiltInCategory = builtIn;
            Name = name;
            Id = new ElementId(builtIn);
        }

        public string Name { get; }
        public ElementId Id { get; }
        public BuiltInCategory BuiltInCategory { get; }
    }

    /// <summary>Stand-in: an element of the in-memory document, with parameters and storage entities.</summary>
    public class Element
    {
        private Dictionary<Guid, Entity> _entities = new Dictionary<Guid, Entity>();
        private List<Parameter> _parameters = new List<Parameter>();

        /// <summary>
        /// UniqueId here is a bare GUID, unlike Revit, whose unique ids append the element id in
        /// hex to a GUID.
        /// </summary>
        public Element() { UniqueId = Guid.NewGuid().ToString(); }

        public Document Document { get; internal set; }
        public ElementId Id { get; internal set; } = ElementId.InvalidElementId;
        public string UniqueId { get; set; }
        public virtual string Name { get; set; } = "";
        /// <summary>
        /// Category and UniqueId are settable in this stub, unlike Revit, where both are read-only.
        /// </summary>
        public Category Category { get; set; }
        /// <summary>Id of the element's type (an ElementType), or InvalidElementId.</summary>
        public ElementId TypeId { get; set; } = ElementId.InvalidElementId;
        public ElementId OwnerViewId { get; set; } = ElementId.InvalidElementId;

        public ElementId GetTypeId() => TypeId;

        public ParameterSet Parameters => new ParameterSet(_parameters);

        /// <summary>Stand-in only: adds a parameter to the element, as a family or project parameter would.</summary>
        public Parameter AddParameter(Parameter parameter)
        {
            _parameters.Add(parameter);
            return parameter;
        }

        public Entity GetEntity(Schema schema)
        {
            return _entities.TryGetValue(schema.GUID, out Entity entity) ? entity.Copy() : new Entity();
        }

        public void SetEntity(Entity entity)
        {
            if (entity == null || !entity.IsValid())
                throw new ArgumentException("The entity is not valid.");
            Document?.CheckModifiable();
            _entities[entity.Schema.GUID] = entity.Copy();
        }

        public IList<Guid> GetEntitySchemaGuids() => _entities.Keys.ToList();

        /// <summary>Stand-in only: a copy of this element's data, for ElementTransformUtils.</summary>
        internal virtual Element Clone()
        {
            Element copy = (Element)MemberwiseClone();
            copy._entities = _entities.ToDictionary(k => k.Key, v => v.Value.Copy());
            copy._parameters = new List<Parameter>();
            foreach (Parameter p in _parameters)
                copy.AddParameter(p.Copy());
            copy.UniqueId = Guid.NewGuid().ToString();
            copy.Document = null;
            return copy;
        }
    }

    public class ElementType : Element
    {
        public string FamilyName { get; set; } = "";
    }

    public class FamilySymbol : ElementType
    {
    }

    public class WallType : ElementType
    {
    }

    public class FamilyInstance : Element
    {
        public FamilySymbol Symbol
        {
            get => Document?.GetElement(TypeId) as FamilySymbol;
            set => TypeId = value?.Id ?? ElementId.InvalidElementId;
        }
    }

    public class Wall : Element
    {
        public WallType WallType => Document?.GetElement(TypeId) as WallType;
    }

    public class Group : Element
    {
    }

    public class View : Element
    {
    }
}
