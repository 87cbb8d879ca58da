// Members of ViewTagExtensions.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using App.Geometry;
using App.Settings;
using Configuration2;
using Diagnostics;
using Diagram.Model;
using ElementTagExport;
using Geometry;
using LineSegment = Geometry.LineSegment;
using Geometry5;
using Model.Groups;
using Models2;
using Resources;
using RevitExtensions;
using Routing;
using GeometryExtensions = Routing.GeometryExtensions;
using UnitConversions;
using ElementNode = Diagram.Model.ElementNode;
using Element2 = Diagram.Model.Element2;
using ExportOptions = App.Settings.ExportOptions;

namespace App.RebarGeometry
{
	public static class ViewTagExtensions
	{

		public static void ScaleGeometry(this GeometrySettings settings, double factor)
		{
			((SettingsBase)settings).ScaleGeometry(factor);
			// Tolerance and payload are scaled after the base values and without a NaN check.
			settings.Tolerance *= factor;
			settings.Payload.x963c6904238eb1be *= factor;
		}
}
}
