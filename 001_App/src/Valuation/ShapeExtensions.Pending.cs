using System;
using System.Collections.Generic;
using System.Linq;
using Model;
using Geometry;
using Geometry.Sections;
using App.Geometry;
using Loading;
using Diagnostics;
using App.Graph2;
using Records4;
using Resources;
namespace Valuation
{
    public static partial class ShapeExtensions
    {

        public static IBindingSet ApplySourcePlacementToShell(this IBindingSet bindingSet, List<Contact> contacts)
        {
            if (bindingSet == null)
            {
                Logger.Error(StringTable.MissingBindingSetForPlacementMessage());
                return null;
            }

            var result = (IBindingSet)Cloner.DeepClone(bindingSet);

            // Single throws unless the contacts merge into exactly one chain at the 1e-6
            // tolerance, and also throws when the list is empty.
            Curve2 chain = contacts.Select(a => (Curve2)a.AsSegment()).ToList().MergeCloseChains(1e-6).Single();
            result.Root = chain.DecomposeShape();
            return result;
        }

        public static IParentBinding ApplySourcePlacementToFace(this IParentBinding binding, List<Contact> contacts)
        {
            if (binding == null)
            {
                Logger.Error(StringTable.MissingParentBindingMessage());
                return null;
            }

            var result = (IParentBinding)Cloner.DeepClone(binding);
            Curve2 chain = contacts.Select(a => (Curve2)a.AsSegment()).ToList().MergeCloseChains(1e-6).Single();
            result.Parent = chain.DecomposeShape();
            return result;
        }

        public static Account ApplySourcePlacementToWire(this Account account, List<Contact> contacts)
        {
            if (account.ReportMissing(StringTable.Text010(), StringTable.AccountLabel())) return null;

            var result = (Account)Cloner.DeepClone(account);
            var chains = contacts.Select(a => (Curve2)a.AsSegment()).ToList().MergeCloseChains(1e-6);
            // Unlike the shell and face versions, a wire with zero or several chains logs an error
            // and returns null instead of throwing.
            if (chains.Count == 1)
                result.Owner = chains.Single().DecomposeShape();
            else
            {
                Logger.Error(StringTable.AmbiguousChainMessage());
                return null;
            }

            return result;
        }

        public static IPivotBinding ApplyTransformToSolid(this IPivotBinding binding, Matrix4x4 transform, double tolerance = 1e-6)
        {
            // Anything but a rotation within tolerance is rejected with null before any cloning
            // happens.
            if (transform.IsRotationMatrix(tolerance) is false)
            {
                Logger.Error(StringTable.InvalidTransformMessage());
                return null;
            }

            // The binding is not null-checked here, unlike the placement helpers.
            var result = (IPivotBinding)Cloner.DeepClone(binding);
            result.Pivot = result.Pivot.TransformItem(transform);

            // Only a PriceQuote extent is adjusted; any other extent keeps its cloned value and
            // only a warning is logged.
            if (result.Extent is PriceQuote ytco)
            {
                // The line is read from the original binding, not the result, so the distance is
                // measured along the pivot before it was transformed.
                if (binding.Pivot is LineSegment line)
                {
                    PriceQuote ytcoCloned = Cloner.DeepClone(ytco);
                    // The quote's Amount is taken as a distance along the old line, then replaced
                    // by an angle against the new line, so the stored quantity changes meaning
                    // here.
                    Vector3 crossval = line.PointAtDistance(ytco.Amount);
                    Vector3 crossvalTrns = crossval.TransformVector(transform);

                    // The cast is assumed to hold because the original pivot was a LineSegment
                    // before TransformItem.
                    ytcoCloned.Amount = crossvalTrns.AngleBetween((LineSegment)result.Pivot);
                    result.Extent = ytcoCloned;
                }
                else if (!binding.Pivot.IsValidDynamic(tolerance)) Logger.Warning(string.Format(StringTable.InvalidPivotFormat(), binding.Id));
            }
            else Logger.Warning(string.Format(StringTable.UnsupportedExtentFormat(), binding.Id));

            return result;
        }
    }
}
