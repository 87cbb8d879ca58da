/*
 * Extension methods that return modified copies of samples, quotes, documents and records. They
 * can move a quote's frame origin, replace its frame, rebuild a path from merged coordinate
 * chains, or apply a 2D transform. Most methods clone the input through Cloner and change the
 * copy, but ApplyInput on Document2 writes into the document it is given. A null input (where
 * checked) or an invalid transform is logged and yields null.
 */
using System.Collections.Generic;
using System.Linq;
using App.Quotes;
using Contouring.Text;
using Defaults;
using Diagnostics2;
using Entities;
using Geometry;
using Geometry.Model;
using Geometry.Primitives;

namespace Extensions
{
    public static class CurveExtensions
    {
        /// <summary>
        /// An omitted zone or path is replaced by a clone of the source's value, while a supplied
        /// one is assigned as it is.
        /// </summary>
        public static Sample Configure(this Sample sample, Point2 zone = null, Curve3 path = null)
        {
            if (sample == null)
            {
                Logger.LogError(StringTable.SampleMissing());
                return sample;
            }

            var copy = Cloner.Clone<Sample>(sample);
            copy.Zone = zone == null ? Cloner.Clone<Point2>(sample.Zone) : zone;
            copy.Path = path == null ? Cloner.Clone<Curve3>(sample.Path) : path;
            return copy;
        }

        public static Quote SetConstraint(this Quote quote, Point2 point)
        {
            if (quote == null)
            {
                Logger.LogError(StringTable.QuoteMissing());
                return null;
            }

            if (point == null)
            {
                Logger.LogError(StringTable.PointMissing());
                return null;
            }

            var copy = Cloner.Copy<Quote>(quote);
            // Only the origin changes. The new frame keeps the three basis vectors, read from the
            // original quote.
            copy.Holdings = new Frame(point, quote.Holdings.BasisX, quote.Holdings.BasisY, quote.Holdings.BasisZ);
            // This warning is logged on every successful call, not only on failure.
            Logger.LogWarning(StringTable.ConstraintApplied());
            return copy;
        }

        public static Quote SetFrame(this Quote quote, Frame frame)
        {
            if (quote == null)
            {
                Logger.LogError(StringTable.QuoteMissing());
                return null;
            }

            var copy = Cloner.Copy<Quote>(quote);
            // The frame is assigned without a null check.
            copy.Holdings = frame;
            Logger.LogWarning(StringTable.FrameApplied());
            return copy;
        }

        public static Sample ApplyInput(this Sample sample, List<Coordinate> coordinates)
        {
            if (sample == null)
            {
                Logger.LogError(StringTable.SampleInputMissing());
                return sample;
            }

            var copy = Cloner.Copy<Sample>(sample);
            // Chains are merged within 1e-6 and only the first resulting chain becomes the path.
            // Every coordinate must cast to Curve3, and the merge must yield at least one chain.
            copy.Path = GeometryExtensions2.MergeChains(coordinates.Cast<Curve3>().ToList(), 1e-6)[0];
            return copy;
        }

        public static Document2 ApplyInput(this Document2 document, List<Coordinate> coordinates)
        {
            if (document == null)
            {
                Logger.LogError(StringTable.DocumentInputMissing());
                return document;
            }

            // Unlike the Sample overload, this changes and returns the same document. The first
            // merged chain is rebuilt through CurveFactory.FromCurve with the same 1e-6 tolerance.
            document.Metadata = CurveFactory.FromCurve(GeometryExtensions2.MergeChains(coordinates.Cast<Curve3>().ToList(), 1e-6)[0], null, 1e-6);
            return document;
        }

        public static Document2 Transform(this Document2 document, Transform2 transform, double tolerance = 1e-6)
        {
            // The transform is validated before any copying, so an invalid transform returns null
            // whatever the document holds.
            if (!GeometryExtensions3.IsValid(transform, tolerance))
            {
                Logger.LogError(StringTable.InvalidTransform());
                return null;
            }

            var copy = Cloner.Copy<Document2>(document);
            copy.Metadata = CurveExtensions2.ApplyTransform(copy.Metadata, transform);
            // Each record goes through the Record overload, which validates again with its default
            // 1e-6 tolerance rather than the caller's tolerance.
            copy.Records = copy.Records.Select(record => record.Transform(transform)).ToList();
            return copy;
        }

        public static Record Transform(this Record record, Transform2 transform, double tolerance = 1e-6)
        {
            if (!GeometryExtensions3.IsValid(transform, tolerance))
            {
                Logger.LogError(StringTable.InvalidTransform());
                return null;
            }

            var copy = Cloner.Copy<Record>(record);
            copy.Shape2 = CurveExtensions2.ApplyTransform(copy.Shape2, transform);
            return copy;
        }

        public static Quote Transform(this Quote quote, Transform2 transform, double tolerance = 1e-6)
        {
            if (!GeometryExtensions3.IsValid(transform, tolerance))
            {
                Logger.LogError(StringTable.InvalidTransform());
                return null;
            }

            var copy = Cloner.Copy<Quote>(quote);
            // A quote's frame goes through CurveExtensions2.Transform, while curves go through
            // ApplyTransform.
            copy.Holdings = CurveExtensions2.Transform(copy.Holdings, transform);
            return copy;
        }

        public static Sample Transform(this Sample sample, Transform2 transform, double tolerance = 1e-6)
        {
            if (!GeometryExtensions3.IsValid(transform, tolerance))
            {
                Logger.LogError(StringTable.InvalidTransform());
                return null;
            }

            var copy = Cloner.Copy<Sample>(sample);
            copy.Path = CurveExtensions2.ApplyTransform(copy.Path, transform);
            // Both the path curve and the zone point are transformed, so the two stay in the same
            // coordinate space.
            copy.Zone = CurveExtensions2.Transform(copy.Zone, transform);
            return copy;
        }
    }
}
