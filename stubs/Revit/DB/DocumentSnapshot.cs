// Stand-in for the host's undo of a rolled-back transaction (Autodesk.Revit.DB): the state of the
// in-memory document when a transaction starts, put back when it is rolled back; on commit, the
// elements deleted and changed since (for the document-changed event).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Autodesk.Revit.DB
{
    /// <summary>
    /// Records which elements the document holds and the fields of each element, following into the
    /// lists, dictionaries and stand-in objects (parameters, leaders) an element owns; elements,
    /// views and documents it points to are kept as references.
    /// </summary>
    internal class DocumentSnapshot
    {
        private readonly Document document;
        private readonly Dictionary<long, Element> elements;
        private readonly long nextId;
        private readonly Dictionary<object, object[]> states = new Dictionary<object, object[]>(ReferenceComparer.Instance);

        public DocumentSnapshot(Document document)
        {
            this.document = document;
            elements = new Dictionary<long, Element>(document.elements);
            nextId = document.nextId;
            foreach (Element element in elements.Values) Capture(element);
        }

        public void Restore()
        {
            document.elements.Clear();
            foreach (var pair in elements) document.elements[pair.Key] = pair.Value;
            document.nextId = nextId;
            foreach (var pair in states) Put(pair.Key, pair.Value);
        }

        /// <summary>The elements the document held when the snapshot was taken and holds no more.</summary>
        public List<ElementId> Deleted() => elements.Where(pair => !document.elements.ContainsKey(pair.Key)).Select(pair => pair.Value.Id).ToList();

        /// <summary>The elements the document held then and still holds whose state has changed since.</summary>
        public List<ElementId> Modified() => elements
            .Where(pair => document.elements.TryGetValue(pair.Key, out Element now) && ReferenceEquals(now, pair.Value) && Changed(now, new HashSet<object>(ReferenceComparer.Instance)))
            .Select(pair => pair.Value.Id).ToList();

        private bool Changed(object owner, HashSet<object> seen)
        {
            if (!seen.Add(owner) || !states.TryGetValue(owner, out object[] before)) return false;
            object[] now;
            if (owner is IList list) { now = new object[list.Count]; list.CopyTo(now, 0); }
            else if (owner is IDictionary dictionary)
            {
                now = new object[dictionary.Count * 2];
                int i = 0;
                foreach (DictionaryEntry entry in dictionary) { now[i++] = entry.Key; now[i++] = entry.Value; }
            }
            else now = Fields(owner.GetType()).Select(field => field.GetValue(owner)).ToArray();
            if (now.Length != before.Length) return true;
            for (int i = 0; i < now.Length; i++)
            {
                if (!Equals(now[i], before[i])) return true;
                if (Owned(now[i]) && Changed(now[i], seen)) return true;
            }
            return false;
        }

        private static bool Owned(object value) =>
            value != null && !(value is Element) && !(value is Document) && !(value is string) && !value.GetType().IsValueType &&
            (value is IList || value is IDictionary || value.GetType().Assembly == typeof(DocumentSnapshot).Assembly);

        private void Capture(object owner)
        {
            if (states.ContainsKey(owner)) return;
            if (owner is IList list)
            {
                var items = new object[list.Count];
                list.CopyTo(items, 0);
                states[owner] = items;
                foreach (object item in items) if (Owned(item)) Capture(item);
                return;
            }
            if (owner is IDictionary dictionary)
            {
                var items = new object[dictionary.Count * 2];
                int i = 0;
                foreach (DictionaryEntry entry in dictionary) { items[i++] = entry.Key; items[i++] = entry.Value; }
                states[owner] = items;
                foreach (object item in items) if (Owned(item)) Capture(item);
                return;
            }
            List<FieldInfo> fields = Fields(owner.GetType());
            var values = new object[fields.Count];
            states[owner] = values;
            for (int i = 0; i < fields.Count; i++)
            {
                values[i] = fields[i].GetValue(owner);
                if (Owned(values[i])) Capture(values[i]);
            }
        }

        private static void Put(object owner, object[] values)
        {
            if (owner is IList list)
            {
                list.Clear();
                foreach (object item in values) list.Add(item);
                return;
            }
            if (owner is IDictionary dictionary)
            {
                dictionary.Clear();
                for (int i = 0; i < values.Length; i += 2) dictionary[values[i]] = values[i + 1];
                return;
            }
            List<FieldInfo> fields = Fields(owner.GetType());
            for (int i = 0; i < fields.Count; i++) fields[i].SetValue(owner, values[i]);
        }

        private static List<FieldInfo> Fields(Type type)
        {
            var fields = new List<FieldInfo>();
            for (; type != null && type != typeof(object); type = type.BaseType)
                fields.AddRange(type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
            return fields;
        }

        private class ReferenceComparer : IEqualityComparer<object>
        {
            public static readonly ReferenceComparer Instance = new ReferenceComparer();
            public new bool Equals(object a, object b) => ReferenceEquals(a, b);
            public int GetHashCode(object o) => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o);
        }
    }
}
