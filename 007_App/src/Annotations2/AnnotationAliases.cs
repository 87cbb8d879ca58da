using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace Annotations2
{
    /// <summary>Members of the view data and the bundles under the second names the tagging code uses.</summary>
    public static class AnnotationAliases
    {
        extension(ViewSolidData data)
        {
            /// <summary>The tagged view.</summary>
            public View DyJ { get => data.OwnerView; set => data.OwnerView = value; }
            /// <summary>The typical element size of the view (its Depth).</summary>
            public double Dyl { get => data.Depth; set => data.Depth = value; }
        }

        extension(ElementBundle bundle)
        {
            /// <summary>The bundle's elements.</summary>
            public List<Element> FilterElement => bundle.Elements;
        }
    }
}
