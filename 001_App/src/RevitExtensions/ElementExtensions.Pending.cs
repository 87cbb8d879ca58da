// Members of ElementExtensions.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Analysis;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Structure;
using x175a18244065e7d5 = Model.Components;
using x949649992c505442 = Model.Layout;

namespace RevitExtensions
{
    public static partial class ElementExtensions
    {

		/// <summary>
		/// Returns the active analytical curves merged into chains. Returns null when the host has
		/// no analytical model, or when any merged curve fails the IsNotNearZero filter.
		/// </summary>
		public static List<Geometry.Curve2> GetAnalyticalCurves(this HostObject hostObject, Options.ConfigRoot config = null)
		{
			config = Mapping.ModelExtensions.EnsureRoot(config);
			List<Geometry.Curve2> curves = new List<Geometry.Curve2>();
			Autodesk.Revit.DB.Structure.AnalyticalModel model = hostObject.GetAnalyticalModel();
			if (model == null)
				return null;

			foreach (Curve revitCurve in model.GetCurves(AnalyticalCurveType.ActiveCurves))
			{
				Geometry.Curve2 curve = ElementConverters.ToCurve(revitCurve);
				// Parametric curves are replaced by their tessellated polyline, so the result
				// holds only straight-segment curves.
				if (curve is Geometry.ParametricCurve)
				{
					Diagnostics.Logger.Warn(Resources.StringTable.TessellatedCurveMessage());
					curve = new Geometry.Polyline
					{
						Corners = revitCurve.Tessellate().Select(DelegateCache.PointRecordSelector ??= DelegateCache.SharedInstance.ToPointRecord).ToList()
					};
				}

				curves.Add(curve);
			}

			// Ends closer than 0.000780368637062501 (in model units) are joined into chains before
			// the result is checked.
			curves = App.Geometry.GeometryExtensions.MergeCloseChains(curves, 0.000780368637062501).ConvertAll(DelegateCache.CurveRecordConverter ??= DelegateCache.SharedInstance.ToCurveRecord);
			if (curves.Any(DelegateCache.CurveRecordFilter ??= DelegateCache.SharedInstance.IsNotNearZero))
			{
				FamilyLoaderExtensions.LogHostObjectMessageB(hostObject);
				return null;
			}

			return curves;
		}




    }
}
