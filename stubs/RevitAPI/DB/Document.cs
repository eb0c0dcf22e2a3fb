// Stand-in of the host program (Revit) API: an in-memory document with transactions.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    /// <summary>Stand-in: a document that keeps its elements in memory. Changes need an open transaction.</summary>
    public class Document
    {
        private readonly Dictionary<ElementId, Element> _elements = new Dictionary<ElementId, Element>();
        private long _nextId = 100000;

        public Document(string title = "Project1", string pathName = "")
        {
            Title = title;
            PathName = pathName;
        }

        public string Title { get; set; }
        public string PathName { get; set; }
        public bool IsModifiable => OpenTransaction != null;
        public View ActiveView { get; set; }
        public ApplicationServices.Application Application { get; set; } = new ApplicationServices.Application();
        internal Transaction OpenTransaction { get; set; }

        /// <summary>Stand-in only: puts a new element into the document (the host's creation methods do this).</summary>
        public T AddElement<T>(T element) where T : Element
        {
            element.Id = new ElementId(_nextId++);
            element.Document = this;
            _elements[element.Id] = element;
            return element;
        }

        public Element GetElement(ElementId id) => id != null && _elements.TryGetValue(id, out Element e) ? e : null;

        public Element GetElement(string uniqueId) => _elements.Values.FirstOrDefault(e => e.UniqueId == uniqueId);

        public Element GetElement(Reference reference) => GetElement(reference?.ElementId);

        /// <summary>
        /// This removes only the given element, unlike Revit, which also deletes dependent elements
        /// and returns their ids too.
        /// </summary>
        public ICollection<ElementId> Delete(ElementId id)
        {
            CheckModifiable();
            return _elements.Remove(id) ? new List<ElementId> { id } : new List<ElementId>();
        }

        internal IEnumerable<Element> AllElements => _elements.Values;

        internal void CheckModifiable()
        {
            if (!IsModifiable)
                throw new Exceptions.ModificationOutsideTransactionException("Attempt to modify the model outside of a transaction.");
        }
    }

    public enum TransactionStatus
    {
        Uninitialized = 0,
        Started = 1,
        RolledBack = 2,
        Committed = 3,
    }

    /// <summary>Stand-in: one transaction at a time per document. Roll back restores nothing but the status.</summary>
    public class Transaction : IDisposable
    {
        private readonly Document _doc;
        private TransactionStatus _status = TransactionStatus.Uninitialized;

        public Transaction(Document document, string name = "")
        {
            _doc = document ?? throw new ArgumentNullException(nameof(document));
            Name = name;
        }

        public string Name { get; set; }

        public TransactionStatus Start()
        {
            if (_doc.OpenTransaction != null)
                throw new Exceptions.InvalidOperationException("A transaction is already open in this document.");
            _doc.OpenTransaction = this;
            return _status = TransactionStatus.Started;
        }

        public TransactionStatus Start(string name)
        {
            Name = name;
            return Start();
        }

        public TransactionStatus Commit() => Close(TransactionStatus.Committed);

        public TransactionStatus RollBack() => Close(TransactionStatus.RolledBack);

        private TransactionStatus Close(TransactionStatus status)
        {
            if (_status != TransactionStatus.Started)
                throw new Exceptions.InvalidOperationException("The transaction has not been started.");
            _doc.OpenTransaction = null;
            return _status = status;
        }

        public void Dispose()
        {
            if (_status == TransactionStatus.Started)
                RollBack();
        }
    }

    /// <summary>Stand-in: filters the in-memory document's elements.</summary>
    public class FilteredElementCollector : IEnumerable<Element>
    {
        private IEnumerable<Element> _elements;

        /// <summary>
        /// Enumerating with no filter applied gives every element here, unlike Revit, which throws
        /// until a filter has been applied.
        /// </summary>
        public FilteredElementCollector(Document document)
        {
            _elements = document.AllElements.ToList();
        }

        public FilteredElementCollector(Document document, ICollection<ElementId> elementIds)
        {
            _elements = elementIds.Select(document.GetElement).Where(e => e != null).ToList();
        }

        public FilteredElementCollector OfClass(Type type) => Where(e => type.IsInstanceOfType(e));

        public FilteredElementCollector WherePasses(ElementFilter filter) => Where(filter.PassesFilter);

        public FilteredElementCollector WhereElementIsNotElementType() => Where(e => !(e is ElementType));

        public IList<Element> ToElements() => _elements.ToList();

        public ICollection<ElementId> ToElementIds() => _elements.Select(e => e.Id).ToList();

        public IEnumerator<Element> GetEnumerator() => _elements.GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();

        private FilteredElementCollector Where(Func<Element, bool> predicate)
        {
            _elements = _elements.Where(predicate).ToList();
            return this;
        }
    }
}
