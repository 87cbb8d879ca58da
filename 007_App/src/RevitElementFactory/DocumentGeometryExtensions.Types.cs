using System;
using Autodesk.Revit.DB;

namespace RevitElementFactory
{
    public static partial class DocumentGeometryExtensions
    {
        /// <summary>The type an ElementClassFilter is built on: a family instance subtype filters as FamilyInstance,
        /// a type subtype of an element type as ElementType; other types as they are.</summary>
        public static Type GetFilterableType(Type type)
        {
            if (typeof(FamilyInstance).IsAssignableFrom(type)) return typeof(FamilyInstance);
            if (typeof(FamilySymbol).IsAssignableFrom(type)) return typeof(FamilySymbol);
            return type;
        }
    }
}
