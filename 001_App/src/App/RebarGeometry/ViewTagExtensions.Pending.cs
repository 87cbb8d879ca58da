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
		public static void ClearViewSurfaceTransparency(this View view)
		{
			// Views with no transparent overrides are left as they are and no transaction is
			// opened.
			if (!ElementExtensions.HasTransparentOverrides(view))
			{
				return;
			}
			Document document = view.Document;
			using (Transaction transaction = new Transaction(document, StringTable.Vo()))
			{
				transaction.Start();
				// Enables temporary view properties mode, so these zero-transparency overrides are
				// made in that mode; DisableTemporaryViewMode ends it.
				view.EnableTemporaryViewPropertiesMode(view.Id);
				foreach (ElementId filter in view.GetFilters())
				{
					OverrideGraphicSettings filterOverrides = view.GetFilterOverrides(filter);
					filterOverrides.SetSurfaceTransparency(0);
					view.SetFilterOverrides(filter, filterOverrides);
				}
				foreach (Category category in document.Settings.Categories)
				{
					if (category.get_AllowsVisibilityControl(view))
					{
						OverrideGraphicSettings categoryOverrides = view.GetCategoryOverrides(category.Id);
						categoryOverrides.SetSurfaceTransparency(0);
						view.SetCategoryOverrides(category.Id, categoryOverrides);
					}
				}
				transaction.Commit();
			}
		}
		public static void DisableTemporaryViewMode(this View view)
		{
			using (Transaction transaction = new Transaction(view.Document, StringTable.VP()))
			{
				transaction.Start();
				view.DisableTemporaryViewMode(TemporaryViewMode.TemporaryViewProperties);
				transaction.Commit();
			}
		}
		/// <summary>
		/// 透過種別を不透明に切り替え、ビューテンプレートを解除する。
		/// </summary>
		public static ViewContext SaveViewOverrides(this View view)
		{
			if (!ElementExtensions.HasTransparentOverrides(view))
			{
				return null;
			}
			Document document = view.Document;
			ElementId viewTemplateId = view.ViewTemplateId;
			Dictionary<ElementId, int> filterTransparencies = new Dictionary<ElementId, int>();
			Dictionary<ElementId, int> categoryTransparencies = new Dictionary<ElementId, int>();
			ViewContext context = new ViewContext();
			using (Transaction transaction = new Transaction(document, StringTable.Vp()))
			{
				transaction.Start();
				// The template is detached first because a template can keep the view's overrides
				// from being changed; its id is kept for RestoreViewOverrides.
				if (viewTemplateId != null && viewTemplateId != ElementId.InvalidElementId)
				{
					context.LevelId = viewTemplateId;
					view.ViewTemplateId = ElementId.InvalidElementId;
					//view template will be set to "none" from below for the primary view version of it
					ElementId primaryViewId = view.GetPrimaryViewId();
					if (RevitExtensions.ElementExtensions.GetIntegerId(primaryViewId) != -1)
					{
						View primaryView = document.GetElement(primaryViewId) as View;
						primaryView.ViewTemplateId = ElementId.InvalidElementId;
						context.ActiveView = primaryView;
					}
				}
				foreach (Category category in document.Settings.Categories)
				{
					if (category.IsVisibleInUI && category.get_AllowsVisibilityControl(view) && view.IsCategoryOverridable(category.Id))
					{
						OverrideGraphicSettings categoryOverrides = view.GetCategoryOverrides(category.Id);
						// Only non-zero transparencies are recorded and cleared, so a restore
						// touches nothing that was already opaque.
						if (categoryOverrides.Transparency != 0)
						{
							categoryTransparencies[category.Id] = categoryOverrides.Transparency;
							categoryOverrides.SetSurfaceTransparency(0);
							view.SetCategoryOverrides(category.Id, categoryOverrides);
						}
					}
				}
				foreach (ElementId filter in view.GetFilters())
				{
					OverrideGraphicSettings filterOverrides = view.GetFilterOverrides(filter);
					if (filterOverrides.Transparency != 0)
					{
						filterTransparencies[filter] = filterOverrides.Transparency;
						filterOverrides.SetSurfaceTransparency(0);
						view.SetFilterOverrides(filter, filterOverrides);
					}
				}
				transaction.Commit();
			}
			// Returns null when there was nothing to save, which RestoreViewOverrides treats as a
			// no-op.
			context.CountsById = categoryTransparencies;
			context.IndexById = filterTransparencies;
			return context;
		}
		public static void RestoreViewOverrides(this View view, ViewContext context)
		{
			if (context == null)
			{
				return;
			}
			using (Transaction transaction = new Transaction(view.Document, StringTable.VQ()))
			{
				transaction.Start();
				// Categories are restored first, then filters, then the template, in the reverse
				// of the order SaveViewOverrides cleared them.
				foreach (KeyValuePair<ElementId, int> item in context.CountsById)
				{
					ElementId categoryId = item.Key;
					// Categories that are no longer overridable are skipped.
					if (!view.IsCategoryOverridable(categoryId))
					{
						continue;
					}
					OverrideGraphicSettings categoryOverrides = view.GetCategoryOverrides(categoryId);
					categoryOverrides.SetSurfaceTransparency(item.Value);
					view.SetCategoryOverrides(categoryId, categoryOverrides);
				}
				foreach (KeyValuePair<ElementId, int> item2 in context.IndexById)
				{
					OverrideGraphicSettings filterOverrides = view.GetFilterOverrides(item2.Key);
					filterOverrides.SetSurfaceTransparency(item2.Value);
					view.SetFilterOverrides(item2.Key, filterOverrides);
				}
				if (context.LevelId != null)
				{
					view.ViewTemplateId = context.LevelId;
					if (context.ActiveView != null)
					{
						context.ActiveView.ViewTemplateId = context.LevelId;
					}
				}
				transaction.Commit();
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
