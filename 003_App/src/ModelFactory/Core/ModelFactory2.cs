/*
 * Static factory helpers that build model objects: a deep clone of a ModelList, enums clamped from
 * integers, option models with one or two fields set, range profiles from preset or scaled values,
 * and an ItemModel placed by a point and a vector. BuildRegionModel checks its inputs, supplies a
 * default outline if none is given, validates the outline, then binds a header and transforms the
 * outline into place.
 */
using System;
using System.Collections.Generic;
using App.Builders;
using App.Models4;
using App.Wrappers;
using Contouring.Text;
using Diagnostics2;
using Geometry;
using Geometry.Model;

namespace ModelFactory.Core
{
    public static class ModelFactory2
    {
        public static ModelList CloneModel(ModelList a)
        {
            return Cloner.DeepClone<ModelList>(a);
        }

        public static ModeKind ClampToMode(int a)
        {
            // Any value above the name count minus two becomes 0. With five names, inputs of 4 or
            // more return 0, so the last name is never reached; negative inputs pass through
            // unchanged.
            int m = Enum.GetNames(typeof(ModeKind)).Length;
            if (a > m - 2)
            {
                a = 0;
            }

            return (ModeKind)a;
        }

        public static WaveModel CreateWithMode(ModeKind a, double b = 0.09)
        {
            WaveModel taperedBeamOptions = new WaveModel();
            taperedBeamOptions.Mode = a;
            taperedBeamOptions.Alpha = b;
            return taperedBeamOptions;
        }

        public static KindModel CreateWithKind(Kind a)
        {
            KindModel beamBracingOptions = new KindModel();
            beamBracingOptions.Kind = a;
            return beamBracingOptions;
        }

        public static Kind ClampToKind(int a)
        {
            int m = Enum.GetNames(typeof(Kind)).Length;
            if (a > m - 2)
            {
                a = 0;
            }

            return (Kind)a;
        }

        /// <summary>
        /// Each field is a fixed base value times a. For example, a = 2 gives Ceiling 2, Floor 2,
        /// Offset 2.4, Scale 0.3, Upper 0.8 and Lower 2.8.
        /// </summary>
        public static RangeModel CreateScaledProfile(double a = 1.0)
        {
            RangeModel beamConstructionOptions = new RangeModel();
            beamConstructionOptions.Ceiling = 1.0 * a;
            beamConstructionOptions.Floor = 1.0 * a;
            beamConstructionOptions.Offset = 1.2 * a;
            beamConstructionOptions.Scale = 0.15 * a;
            beamConstructionOptions.Upper = 0.4 * a;
            beamConstructionOptions.Lower = 1.4 * a;
            return beamConstructionOptions;
        }

        /// <summary>
        /// The parameter order differs from the assignment order: c sets Scale and d sets Offset.
        /// </summary>
        public static RangeModel CreateProfile(double a = 1.1, double b = 1.1, double c = 0.15,
            double d = 1.2,
            double e = 0.4, double f = 1.4)
        {
            RangeModel beamConstructionOptions = new RangeModel();
            beamConstructionOptions.Ceiling = a;
            beamConstructionOptions.Floor = b;
            beamConstructionOptions.Offset = d;
            beamConstructionOptions.Scale = c;
            beamConstructionOptions.Upper = e;
            beamConstructionOptions.Lower = f;
            return beamConstructionOptions;
        }

        public static ItemModel BuildRegionModel(Point2 a, Vector b, Polyline c = null, double d = 0.11,
            double e = 0.078)
        {
            // A null point or vector is reported and yields null.
            if (GeometryExtensions3.ReportIfNull(a, StringTable.GetString1(), StringTable.NullArgumentText()) ||
                GeometryExtensions3.ReportIfNull(b, StringTable.GetString1(), StringTable.NullArgumentText()))
            {
                return null;
            }

            Transform2 line;
            PositionWrapper polygon2;

            if (c == null)
            {
                List<Point2> list = new List<Point2>();
                // The default outline is an ellipse with semi-axis e along x and d along y,
                // sampled every π/8. Step 16 lands on 2π, so the 17th point repeats the first and
                // closes the shape.
                double num = Math.PI / 8.0;
                for (int i = 0; i <= 16; i++)
                {
                    double u = e * Math.Cos(num * (double)i);
                    double v = d * Math.Sin(num * (double)i);
                    list.Add(CurveFactory.CreatePoint(u, v, 0.0));
                }

                c = CurveFactory.CreatePolyline(list);
            }

            // The outline must be planar and closed within 1e-6. A supplied open or non-planar
            // polyline is logged and yields null.
            if (!GeometryExtensions3.IsPlanar(
                    c,
                    1E-06) ||
                !GeometryExtensions3.IsClosed2(
                    c,
                    1E-06))
            {
                Logger.LogError(StringTable.InvalidProfileText());
                return null;
            }

            polygon2 = ModelBuilder.CreateBinding(a, b);
            ItemModel taperedBeamOptions = new ItemModel();
            taperedBeamOptions.Header = polygon2;
            // The transform is derived from the model after Header is set, so that assignment must
            // come first.
            line = CurveFactory.CreateTransform(ResultExtensions.ToResult(taperedBeamOptions));
            taperedBeamOptions.Detail = CurveExtensions2.TransformBy(c, line);
            return taperedBeamOptions;
        }
    }
}
