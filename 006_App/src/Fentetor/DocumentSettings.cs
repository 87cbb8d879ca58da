using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace Fentetor
{
    /// <summary>
    /// The tool's options per document and kind (<c>Fentetor.App.Settings</c>): the first read makes
    /// the defaults, later reads give the same object, which the tool's windows change. Kept for the
    /// session.
    /// </summary>
    public class DocumentSettings
    {
        private readonly Dictionary<(string, Type), object> values = new Dictionary<(string, Type), object>();

        public T GetOrCreate<T>(Document document, Func<T> create)
        {
            var key = (string.IsNullOrEmpty(document.PathName) ? document.Title : document.PathName, typeof(T));
            if (!values.TryGetValue(key, out object value)) values[key] = value = create();
            return (T)value;
        }

        /// <summary>Keeps the options a window set for the document (<c>Fentetor.App.Settings</c>).</summary>
        public void Save<T>(Document document, T value) => values[(string.IsNullOrEmpty(document.PathName) ? document.Title : document.PathName, typeof(T))] = value;
    }
}
