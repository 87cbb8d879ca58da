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

		public static void UpdateLinkedElementEntries(this IExportSettings settings, Document document, RevitLinkInstance linkInstance, ExportOptions options)
		{
			long linkId = ((linkInstance == null) ? (-1L) : RevitExtensions.ElementExtensions.GetIntegerId(linkInstance.Id));
			// Entries are built once per link: if any key already carries this link's id, nothing
			// is rebuilt. The host document uses -1 as its id.
			if (!settings.MaterialByElement.Keys.Any((ElementKey2 key) => key.cVG == linkId))
			{
				Dictionary<ElementKey2, Bundle> placements = ElementExtensions.BuildRoomPlacements(document, linkInstance, settings, options);
				foreach (KeyValuePair<ElementKey2, Bundle> item in placements)
				{
					settings.MaterialByElement[item.Key] = item.Value;
				}
			}
		}

		#region フィールド

		#endregion
		public static void ScaleGeometry(this GeometrySettings settings, double factor)
		{
			((SettingsBase)settings).ScaleGeometry(factor);
			// Tolerance and payload are scaled after the base values and without a NaN check.
			settings.Tolerance *= factor;
			settings.Payload.x963c6904238eb1be *= factor;
		}
}
}
