// Members of ElementExtensions.20.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.

namespace RevitExtensions
{
    public static partial class ElementExtensions
    {
        /// <summary>
        /// Holds the state for finding elements connected to ReferenceElement. Ids already in
        /// ExcludedIds are skipped, and the remaining elements are ranked by distance.
        /// </summary>
        private sealed class ConnectionSearch
        {
            public System.Collections.Generic.List<Autodesk.Revit.DB.ElementId> ExcludedIds;
            public Autodesk.Revit.DB.Element ReferenceElement;
            public ConnectionSearch() {
            }
            /// <summary>
            /// Scans ExcludedIds once for each element tested, comparing integer id values. The
            /// selector delegate is cached in DelegateCache, so it is built only on the first call.
            /// An empty list excludes nothing.
            /// </summary>
            internal bool IsNotExcluded(Autodesk.Revit.DB.Element ba) => !System.Linq.Enumerable.Contains<long>(System.Linq.Enumerable.Select<Autodesk.Revit.DB.ElementId, long>((System.Collections.Generic.IEnumerable<Autodesk.Revit.DB.ElementId>)this.ExcludedIds, DelegateCache.ElementIdValueSelector ??= new System.Func<Autodesk.Revit.DB.ElementId, long>(DelegateCache.SharedInstance.ElementIdToLong)), ElementExtensions.GetIntegerId(ba.Id));
            /// <summary>
            /// Distance between the two element centres. The reference centre is recomputed on
            /// every call, so repeated sorting repeats that geometry work.
            /// </summary>
            internal double DistanceToReference(Autodesk.Revit.DB.Element ba) => ElementExtensions.GetCenterPoint(ba, false).DistanceTo(ElementExtensions.GetCenterPoint(this.ReferenceElement, false));
        }

        private sealed class ParameterGroupFilter
        {
            public object Value;
            public ParameterGroupFilter() {
            }
            /// <summary>
            /// Compares the group against the dynamically typed Value at run time. Equality is
            /// resolved by the runtime binder, and its result is then converted to bool.
            /// </summary>
            internal bool MatchesParameterGroup(Autodesk.Revit.DB.BuiltInParameterGroup ba)
            {
                // Both call sites are created once, on first use, and then shared by all
                // instances.
                if (ParameterGroupCallSites.IsParameterSite == null)
                    ParameterGroupCallSites.IsParameterSite = CallSite<Func<CallSite, object, bool>>.Create(Binder.Convert(CSharpBinderFlags.None, typeof(bool), typeof(ElementExtensions)));
                Func<CallSite, object, bool> func = ParameterGroupCallSites.IsParameterSite.Target;
                CallSite<Func<CallSite, object, bool>> convertSite = ParameterGroupCallSites.IsParameterSite;
                if (ParameterGroupCallSites.ParameterGroupSite == null)
                    ParameterGroupCallSites.ParameterGroupSite = CallSite<Func<CallSite, Autodesk.Revit.DB.BuiltInParameterGroup, object, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, System.Linq.Expressions.ExpressionType.Equal, typeof(ElementExtensions), new CSharpArgumentInfo[]
                    {
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null),
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
                    }));
                return func(convertSite, ParameterGroupCallSites.ParameterGroupSite.Target(ParameterGroupCallSites.ParameterGroupSite, ba, this.Value));
            }
        }

        private sealed class DocumentContext
        {
            public Autodesk.Revit.DB.Document Document;
            public DocumentContext() {
            }
            /// <summary>
            /// Returns null, not an empty list, when the id no longer resolves to an element. Each
            /// solid returned is passed through the cached copy selector.
            /// </summary>
            internal System.Collections.Generic.List<Autodesk.Revit.DB.Solid> LoadSolids(System.ValueTuple<Autodesk.Revit.DB.ElementId, System.Collections.Generic.IEnumerable<Autodesk.Revit.DB.ElementId>> ba)
            {
                Autodesk.Revit.DB.Element element = this.Document.GetElement(ba.Item1);
                System.Collections.Generic.List<Autodesk.Revit.DB.Solid> solids;
                if (element == null)
                {
                    solids = null;
                }
                else
                {
                    solids = System.Linq.Enumerable.ToList<Autodesk.Revit.DB.Solid>(System.Linq.Enumerable.Select<Autodesk.Revit.DB.Solid, Autodesk.Revit.DB.Solid>(
                        ElementExtensions.GetSolids(element, new Autodesk.Revit.DB.Options(), null), DelegateCache.SolidTransformSelector ??= new System.Func<Autodesk.Revit.DB.Solid, Autodesk.Revit.DB.Solid>(DelegateCache.SharedInstance.CloneSolidCopy)));
                }
                return solids;
            }
        }

        private sealed class PipeScheduleLookup
        {
            public Autodesk.Revit.DB.ElementId MaterialId;
            public Autodesk.Revit.DB.ElementId ScheduleTypeId;
            public PipeScheduleLookup() {
            }
            /// <summary>
            /// The material and the schedule type must both match.
            /// </summary>
            internal bool MatchesPipeMaterialAndType(Autodesk.Revit.DB.Plumbing.PipeSegment ba) => ((Autodesk.Revit.DB.Segment)ba).MaterialId == this.MaterialId && ba.ScheduleTypeId == this.ScheduleTypeId;
        }

        private sealed class WorksetNameFilter
        {
            public string WorksetName;
            public WorksetNameFilter() {
            }
            internal bool IsNamedWorkset(Autodesk.Revit.DB.Workset ba) => ((Autodesk.Revit.DB.WorksetPreview)ba).Name == this.WorksetName;
        }

        private sealed class WorksetIdNameFilter
        {
            public string WorksetName;
            public WorksetIdNameFilter()
            {
            }
            internal bool IsNamedWorksetPreview(Autodesk.Revit.DB.Workset ba) => ((Autodesk.Revit.DB.WorksetPreview)ba).Name == this.WorksetName;
        }
    }
}
