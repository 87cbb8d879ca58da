/*
 * Places a boundary polyline into each item model's own frame. The single-model overload validates
 * the boundary, turns the model's frame from ToResult into a transform and stores the transformed
 * result in Detail. The list overload repeats this for each model.
 */
using static App.Builders.ResultExtensions;
using static App.Builders.ModelBuilder;

namespace App.Extensions
{
	public static class ShapeExtensions
	{
		public static void ApplyBounds(this App.Models4.ItemModel model, Geometry.Model.Polyline boundary)
		{
			if (model == null || Geometry.GeometryExtensions3.ReportIfNull(boundary, Contouring.Text.StringTable.GetString1(), Contouring.Text.StringTable.BoundaryArgumentName())) return;
			// Both tests use a tolerance of 1e-6. A boundary that is open or non-planar beyond
			// that tolerance is logged, and Detail is left unchanged.
			if (!Geometry.GeometryExtensions3.IsPlanar(boundary, 0.00000100) || !Geometry.GeometryExtensions3.IsClosed2(boundary, 0.00000100))
			{
				Diagnostics.Logger.LogError(Contouring.Text.StringTable.InvalidBoundaryMessage());
				return;
			}
			// ToResult cannot return null here, because model was null-checked above.
			Geometry.Model.Transform2 transform = Geometry.CurveFactory.CreateTransform(App.Builders.ResultExtensions.ToResult(model));
			model.Detail = Geometry.CurveExtensions2.ApplyTransform(boundary, transform);
		}

		public static void ApplyBounds(this App.Models4.ModelList models, Geometry.Model.Polyline boundary)
		{
			if (models == null || Geometry.GeometryExtensions3.ReportIfNull(boundary, Contouring.Text.StringTable.GetString1(), Contouring.Text.StringTable.BoundaryArgumentName())) return;
			// A null entry in Models is skipped by the null check inside ApplyBounds, and the
			// boundary is revalidated and logged once per model.
			foreach (var model in models.Models) model.ApplyBounds(boundary);
		}
	}
}
