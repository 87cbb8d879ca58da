/*
 * Bundles a document, view and curve list so each sketch can go to PreviewPolyline, either
 * dropping the returned DetailCurveArray or appending it to Curves; set the fields before calling
 * either method.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using App.Codes;
using App.ElementExport;
using App.Slots;
using GeometryModel;
using ItemOperations;
using RequestModel;
using ElementModel;
using ScheduleModel;
using SettingsModels;
using ElementHelpers;
using KeyHelpers;
namespace RevitTagging;

using CurveHelpers;

public static partial class TagExtensions2
{
	private sealed class DetailCurveBuilder
	{
		public Document Document;

		public View View;

		/// <summary>
		/// CollectDetail appends to this list without creating it, so assign it first.
		/// </summary>
		public List<DetailCurveArray> Curves;

		internal void CreateDetail(GeometrySketch sketch)
		{
			PreviewPolyline(Document, sketch, View, false);
		}

		internal void CollectDetail(GeometrySketch sketch)
		{
			Curves.Add(PreviewPolyline(Document, sketch, View, false));
		}
	}

}
