// The lambda cache of ElementConverters (the compiler's class of its lambdas): the predicates and
// selectors its methods pass by name, each doing what its name and its call say.
using System;
using App.Contracts3;
using Autodesk.Revit.DB;
using Geometry;

namespace RevitExtensions
{
    public static partial class ElementConverters
    {
        [Serializable]
        private sealed partial class DelegateCache
        {
            public static readonly DelegateCache Instance = new DelegateCache();

            /// <summary>Any element passes (the first hook type found is taken).</summary>
            internal bool IsElementAlt2(Element element) => element != null;

            /// <summary>The host element id an entity was converted from (kept in its Extras), or the invalid id.</summary>
            internal ElementId SourceElementIdOf(IEntity entity) =>
                entity?.Extras != null && entity.Extras.TryGetValue(PointTransforms.ElementIdKey, out var value) && value != null
                    ? new ElementId(Convert.ToInt64(value)) : ElementId.InvalidElementId;

            internal bool IsElementIdValid2(ElementId id) => id != null && id != ElementId.InvalidElementId;

            /// <summary>The family instances that are mullions (GetSectionProfile casts what passes to Mullion).</summary>
            internal bool IsElementNamedAlt2(Element element) => element is Mullion;

            internal bool IsElementPresent2(Element element) => element is Mullion;
        }

        /// <summary>The closure of ConvertElement: the adaptive instance whose placement points it reads.</summary>
        private sealed class FamilyInstancePositionResolver
        {
            public FamilyInstance familyInstance;

            /// <summary>The position of one of the instance's placement points (a reference point) as a model point.</summary>
            internal Component GetReferencePointPosition(ElementId id) => (familyInstance.Document.GetElement(id) as ReferencePoint)?.Position.XyzToPointData();
        }
    }
}
