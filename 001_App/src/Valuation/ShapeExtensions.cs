/*
 * Extension methods that build altered copies of nodes, bindings and accounts: they add links, set
 * a pivot, replace children, rebuild geometry from contacts, or apply a rotation transform. Each
 * method except AddUniqueElement works on the object returned by Cloner.DeepClone rather than on
 * its argument, logs through Logger and returns null when it rejects its input.
 * ApplyTransformToShell sends each child through ApplyTransformToFace with the same transform and
 * tolerance. The placement methods merge contact segments into chains and decompose the single
 * resulting chain into the new shape.
 */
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
        public static Node AddUniqueElement(this Node node, App.Graph2.Element2 element)
        {
            // A null node is returned as null without logging anything.
            if (node == null) return node;
            // A node keeps at most one link per runtime type: a second element of a type already
            // linked is logged as an error and not added. A null element skips this check and is
            // added.
            if (element != null && node.Links.Where(a => a.GetType() == element.GetType()).FirstOrDefault() != null) Logger.Error(StringTable.DuplicateElementTypeMessage());
            else node.Links.Add(element);
            return node;
        }

        public static IPivotBinding WithPlacement(this IPivotBinding binding, Curve2 pivot)
        {
            if (binding == null)
            {
                Logger.Error(StringTable.MissingPivotBindingMessage());
                return null;
            }

            var result = Cloner.DeepClone(binding);
            // The pivot is cloned separately rather than assigned directly.
            result.Pivot = Cloner.DeepClone<Curve2>(pivot);
            return (IPivotBinding)result;
        }

        public static IBindingSet WithRecordedFaces(this IBindingSet bindingSet, List<IPersistable> faces)
        {
            if (bindingSet == null)
            {
                Logger.Error(StringTable.MissingBindingSetForFacesMessage());
                return null;
            }

            var result = (IBindingSet)Cloner.DeepClone(bindingSet);

            // A face that is not an IParentBinding makes the cast throw when ToList runs.
            result.Children = faces.Cast<IParentBinding>().ToList();
            return result;
        }

        public static IParentBinding ApplyTransformToFace(this IParentBinding binding, Matrix4x4 transform, double tolerance = 1e-6)
        {
            // Only a matrix that passes the rotation check within the given tolerance is accepted;
            // any other matrix logs an error and returns null.
            if (transform.IsRotationMatrix(tolerance) is false)
            {
                Logger.Error(StringTable.InvalidTransformMessage());
                return null;
            }

            var result = (IParentBinding)Cloner.DeepClone(binding);
            // A null parent stays null instead of being converted.
            result.Parent = result.Parent == null ? null : result.Parent.ConvertDynamic(transform);
            return result;
        }

        public static IBindingSet ApplyTransformToShell(this IBindingSet bindingSet, Matrix4x4 transform, double tolerance = 1e-6)
        {
            if (transform.IsRotationMatrix(tolerance) is false)
            {
                Logger.Error(StringTable.InvalidTransformMessage());
                return null;
            }

            var result = (IBindingSet)Cloner.DeepClone(bindingSet);
            result.Root = result.Root == null ? null : result.Root.ConvertDynamic(transform);
            // Null children stay null. The transform has already passed the rotation check, so the
            // per-child calls check the same matrix with the same tolerance.
            result.Children = result.Children == null ? null : result.Children.Select(a => a == null ? null : a.ApplyTransformToFace(transform, tolerance)).ToList();
            return result;
        }


        public static IBindingSet ApplySourcePlacementToShell(this IBindingSet bindingSet, List<Contact> contacts)
        {
            if (bindingSet == null)
            {
                Logger.Error(StringTable.MissingBindingSetForPlacementMessage());
                return null;
            }

            var result = (IBindingSet)Cloner.DeepClone(bindingSet);

            // Segments whose ends lie within 1e-6 are joined. Single throws if the merge yields no
            // chain or more than one, where ApplySourcePlacementToWire logs instead.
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
            // When ReportMissing returns true, nothing is cloned and null is returned.
            if (account.ReportMissing(StringTable.Text010(), StringTable.AccountLabel())) return null;

            var result = (Account)Cloner.DeepClone(account);
            var chains = contacts.Select(a => (Curve2)a.AsSegment()).ToList().MergeCloseChains(1e-6);
            // Contacts that merge into two separate chains, or none, log an ambiguity error and
            // return null instead of throwing.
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
            if (transform.IsRotationMatrix(tolerance) is false)
            {
                Logger.Error(StringTable.InvalidTransformMessage());
                return null;
            }

            var result = (IPivotBinding)Cloner.DeepClone(binding);
            // Only the pivot is transformed here; the extent is recomputed below because its angle
            // depends on the pivot line.
            result.Pivot = result.Pivot.TransformItem(transform);

            // An extent that is not a PriceQuote is left unchanged with a warning, and the result
            // still carries the transformed pivot.
            if (result.Extent is PriceQuote ytco)
            {
                // The type test is made on the original pivot, before the transform.
                if (binding.Pivot is LineSegment line)
                {
                    PriceQuote ytcoCloned = Cloner.DeepClone(ytco);
                    // The quote's Amount is the member's angle about its line (as ToSchedule reads
                    // it): its orientation vector is turned with the pivot and measured again
                    // against the new line.
                    Vector3 crossval = GeometryExtensions3.OffsetCurve(line, ytco.Amount);
                    // For example, under a rotation about the line's own direction the line is
                    // unchanged but the vector turns, so the measured angle changes by the
                    // rotation angle.
                    Vector3 crossvalTrns = crossval.TransformBy(transform);

                    ytcoCloned.Amount = ProfileExtensions.AngleBetween(crossvalTrns, (LineSegment)result.Pivot);
                    result.Extent = ytcoCloned;
                }
                else if (!binding.Pivot.IsValidDynamic(tolerance)) Logger.Warning(string.Format(StringTable.InvalidPivotFormat(), binding.Id));
            }
            else Logger.Warning(string.Format(StringTable.UnsupportedExtentFormat(), binding.Id));

            return result;
        }
    }
}
