using System.Collections.Generic;
using Autodesk.Revit.DB;
using ElementTagExport;

namespace App.RebarGeometry
{
    public static partial class ElementExtensions
    {
        /// <summary>
        /// Closure of CollectLinkedElementIds for one stored path (written from its caller): the
        /// path's document and the keys of the given elements in it.
        /// </summary>
        private sealed class ElementRecordScope
        {
            public LinkScope2 Context;
            public Document Document;
            public List<ElementKey2> Records;

            /// <summary>The key of an id of the path, read in the path's document.</summary>
            internal ElementKey2 CreateRecord(ElementId ay)
            {
                return ToIdPair(Document.GetElement(ay), Context.Collector.Context);
            }

            /// <summary>
            /// A record is a split point when it is one of the given elements or one of the
            /// excluded keys (guess: the two lists the closure holds).
            /// </summary>
            internal bool IsExcludedRecord(ElementKey2 ay)
            {
                return Records.Contains(ay) || Context.Collector.Results.Contains(ay);
            }
        }

        private sealed class ElementIdBucket
        {
            public List<ElementKey2> RecordList;

            internal int GetRecordIndex(ElementKey2 ay)
            {
                return RecordList.IndexOf(ay);
            }
        }
    }
}
