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

namespace RevitElementFactory
{
    public static partial class DocumentGeometryExtensions
    {
        /// <summary>A name that tells elements apart: the family and type name of a type, else the name and id.</summary>
        public static string ToUniqueString(Autodesk.Revit.DB.Element element)
        {
            if (element == null) return string.Empty;
            if (element is Autodesk.Revit.DB.ElementType type && !string.IsNullOrEmpty(type.FamilyName)) return type.FamilyName + ": " + type.Name;
            return element.Name + " [" + element.Id + "]";
        }

        /// <summary>The element's name as the summary shows it.</summary>
    }
}
