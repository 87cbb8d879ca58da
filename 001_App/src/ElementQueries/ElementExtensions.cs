using System;
using System.Collections.Generic;
using System.Linq;

namespace App.RebarGeometry
{
    using Geometry = global::Geometry;
    public static partial class ElementExtensions
    {

        public static Autodesk.Revit.DB.Transform GetElementTransform(
            this Autodesk.Revit.DB.Element element, ElementTagExport.IExportSettings settings, Autodesk.Revit.DB.Document document, Autodesk.Revit.DB.Transform inverseLinkTransform)
        {
            var elementDocument = element.Document;
            var transform = Autodesk.Revit.DB.Transform.Identity;
            if (elementDocument.IsLinked)
            {
                // An element from the same linked document as the one being searched has a null
                // transform. GetPointAtLevel then decides how to treat that case.
                if (elementDocument.PathName == document.PathName)
                {
                    transform = null;
                }
                else if (settings.TransformsByName.TryGetValue(elementDocument.PathName, out var linkTransform))
                {
                    // Maps the element's link coordinates into the coordinates of the searched
                    // document: the element's link transform first, then the inverse transform of
                    // the searched link.
                    transform = inverseLinkTransform * linkTransform;
                }
            }
            else
            {
                transform = inverseLinkTransform;
            }

            return transform;
        }

    }
}
