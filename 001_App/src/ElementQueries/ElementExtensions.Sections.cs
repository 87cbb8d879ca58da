// The closure classes of BuildTagGroups (ElementExtensions.2), held by no file; written from
// their use there.
using System.Linq;
using Autodesk.Revit.DB;
using ElementTagExport;

namespace App.RebarGeometry
{
    public static partial class ElementExtensions
    {
        /// <summary>The export settings an element is keyed under.</summary>
        private sealed class ElementRecordMapScope
        {
            public IExportSettings Context;

            /// <summary>The key of an element: its id and the link instance that holds it.</summary>
            internal ElementKey ToRecord(Element element)
            {
                ElementKey2 pair = element.ToIdPair(Context);
                return new ElementKey { HostId = pair.ElementIdValue, LinkId = pair.LinkId };
            }
        }

        /// <summary>The keys of one group's elements.</summary>
        private sealed class HandleGroup
        {
            public ElementKey[] Records;

            /// <summary>A record that refers to any of the group's elements (guess).</summary>
            internal bool IntersectsRecords(ElementRecord record) => record.ReferencedElements.Overlaps(Records);
        }
    }
}
