using System;
using System.Collections.Generic;
using System.Linq;
using Model;
using Geometry;
using App.Geometry;
using App.Contracts3;
using Records4;
using Forces;
using Models;
using Measurement.Aggregation;
using App.Graph2;
using Geometry.Sections;
using Loading;
using Diffing;
using Diagnostics;
using Resources;
namespace Valuation
{
    public static partial class SectionExtensions
    {
        public static Component BuildSolid(this IPivotBinding k)
        {
            if(k == (IPivotBinding)null){
                Logger.Error(StringTable.PivotBindingNullText());
                return null;
            }
            if(k.Pivot == null){
                Logger.Error(StringTable.PivotNullText());
                return null;
            }
            LineSegment l = k.Pivot as LineSegment;
            if(l == (LineSegment)null){
                Polyline m = k.Pivot as Polyline;
                // A polyline pivot is reduced to the straight chord from its first to its last
                // corner, so any intermediate corners are ignored.
                if(m != (Polyline)null){
                    l = new LineSegment();
                    l.First = m.Corners.First();
                    l.Second = m.Corners.Last();
                }
                // More than two corners only raises a warning; the chord is still used.
                if(m == (Polyline)null || m != (Polyline)null && m.Corners.Count() > 2){
                    Logger.Warning(StringTable.PivotCurveTypeText() + k.Pivot.GetType().Name + StringTable.Text166());
                }
            }
            // This vector keeps its length and becomes the extrusion bias for every profile curve.
            // Only the normalized copy goes into the placement matrix.
            Vector3 n = GeometryFactory.VectorBetween(l.First, l.Second);
            Vector3 o = GeometryExtensions3.OffsetCurve(l, 0);
            AbstractTypeRule p = k.Extent;
            PriceQuote q = p as PriceQuote;
            if(q == (PriceQuote)null){
                Logger.Error(StringTable.ExtentNotQuoteText());
                return null;
            }
            List<Curve2> r = q.Source.Curves.ToList();
            if(r == (List<Curve2>)null || !r.Any()){
                Logger.Error(StringTable.QuoteSourceEmptyText() + k.GetType().Name + StringTable.Text166());
                return null;
            }
            // The profile is placed at the pivot start, with its frame built from the pivot
            // direction and the offset vector.
            Matrix4x4 s = GetPlacementMatrix(l.First, GeometryExtensions2.Normalize(n), o);
            return PlaceCurves(r, s, n);
        }
        public static Component GetShape(this EntryGroup k)
        {
            List<Component> l = new List<Component>();
            Component m = k.Parent.GetShape();
            if(m != (Component)null){
                l.Add(m);
            }else{
                // A group whose parent shape is missing still builds a collection from its
                // children.
                Logger.Warning(StringTable.GroupParentMissingText());
            }
            List<Curve2> n = k.Children.Select<LedgerEntry, Curve2>(DelegateCache.Instance.GetSectionFromItem).ToList();
            foreach(Curve2 o in n)
            {
                // Null child sections are skipped with a warning, so the collection may hold fewer
                // members than Children.
                if(o != (Curve2)null){
                    l.Add((Component)o);
                }else{
                    Logger.Warning(StringTable.GroupChildMissingText());
                }
            }
            return GeometryFactory.CreateCollection(l);
        }
        public static bool IsSameAs(this IPivotBinding k, IPivotBinding l)
        {
            if(k == (IPivotBinding)null || l == (IPivotBinding)null){
                return false;
            }
            if(k.GetType() != l.GetType()){
                return false;
            }
            if(!(k.Pivot != null && !(GeometryExtensions3.LengthDynamic(k.Pivot) < 1e-06) && l.Pivot != null) || GeometryExtensions3.LengthDynamic(l.Pivot) < 1e-06){
                return false;
            }
            if(!GeometryExtensions3.IsClosedDynamic(k.Pivot, 1e-06) || !GeometryExtensions3.IsClosedDynamic(l.Pivot, 1e-06)){
                Logger.Warning(StringTable.CurveNotClosedText());
                return false;
            }
            // Only a CompareDirection result of 1 counts as a match.
            int u = GeometryExtensions3.CompareDirection(GeometryExtensions3.ToAmount(k.Pivot), GeometryExtensions3.ToAmount(l.Pivot), 1e-06);
            if(u != 1){
                return false;
            }
            // The two bindings must agree within an angle of 1e-06, in addition to the direction
            // check.
            if(GeometryExtensions3.VectorAngle(ToSchedule(k), ToSchedule(l)) > 1e-06){
                return false;
            }
            // If both extents are the same reference, or both are null, the bindings match here
            // without any property comparison.
            if(k.Extent == l.Extent){
                return true;
            }
            if(k.Extent == (AbstractTypeRule)null || l.Extent == (AbstractTypeRule)null){
                return false;
            }
            if(k.Extent.Name != l.Extent.Name){
                return false;
            }
            // A null or empty difference map means the extents are equivalent.
            Dictionary<string, Tuple<object, object>> v = ComparisonExtensions.GroupDifferences(k.Extent, l.Extent, new DefaultQuery());
            return v == (Dictionary<string, Tuple<object, object>>)null || !v.Any();
        }
}
}
