// Members of ae4159c640a47abb63503db34502526f.g.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using App.Contracts3;
using App.Geometry;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Structure.StructuralSections;
using ChartModel;
using ChartSvgExport;
using Diagnostics;
using Geometry;
using Model;
using Options;
using Shared.Codes;
using LineSegment = Geometry.LineSegment; // the host stand-in has a LineSegment too

namespace RevitExtensions
{
    public static partial class ElementExtensions
    {

		public static List<SeriesCollection> ToColoredMeshes(this Element element, Autodesk.Revit.DB.Options options, ConfigRoot config = null)
		{
			if(element == null) return null;
			List<SeriesCollection> result = new List<SeriesCollection>();
			foreach(Face face in GetFaces(element, options, config))
			{
				SeriesCollection series = SvgHelpers.ToChartModel(ElementConverters.ToMeshData(face.Triangulate(GetDetailLevelScale(options.DetailLevel))));
				System.Drawing.Color color = GetFaceColor(face, element.Document);
				foreach(PointStyle point in series.Points)
				{
					point.PointColor = color;
				}
				result.Add(series);
			}
			foreach(Curve curve in GetGeometryCurves(element, options, config, false))
			{
				SeriesCollection series = SvgHelpers.ToChartModel(ElementConverters.CurveToMeshData(curve));
				System.Drawing.Color color = GetCurveColor(curve, element.Document);
				foreach(PointStyle point in series.Points)
				{
					point.PointColor = color;
				}
				result.Add(series);
			}
			result.AddRange(GetElementGeometry(element, options, config).Where(go => go is Mesh).Cast<Mesh>().Select(mesh => SvgHelpers.ToChartModel(ElementConverters.ToMeshData(mesh))));
			return result;
		}

    }
}
