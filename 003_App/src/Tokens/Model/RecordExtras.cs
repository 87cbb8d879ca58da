/*
 * Mutable property bag of two strings, two untyped objects and a source string.
 */
using Autodesk.Revit.DB;

namespace Tokens.Model
{
    public class RecordExtras: IValueRecord, App.Core.IValued
    {
        public virtual string Label { get; set; }
        public virtual string Category { get; set; }

        public virtual object Payload { get; set; }
        public virtual object Context { get; set; }

        public virtual string Source { get; set; }
    }
}
