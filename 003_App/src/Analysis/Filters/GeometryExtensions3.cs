/*
 * Turns polylines into Shelf lists and gives an Order a single batch built from its own items.
 * WrapShapes splits a polyline at its vertices and wraps each piece, and the list overload
 * concatenates the results in input order. AppendLayer copies the order's item list into one
 * batch.
 */
namespace Analysis.Filters
{
    using System.Collections.Generic;
    using Contouring.Model;
    using Geometry.Model;
    using Geometry;
    public static class GeometryExtensions3
    {
        public static List<Shelf> WrapShapes(this Polyline polyline)
        {
            if (polyline == null)
                return null;
            List<Shelf> shelves = new List<Shelf>();
            // The polyline is split at its own vertices with a 1e-6 tolerance, and each resulting
            // piece becomes one Shelf.
            foreach (Polyline closedPolyline in CurveExtensions2.SplitLine(polyline, Geometry.GeometryExtensions3.GetVertices((Curve2)polyline, 0.000001, 0.000001), 0.000001))
            {
                var shelf = new Shelf();
                shelf.Contents = closedPolyline;
                shelves.Add(shelf);
            }

            return shelves;
        }

        public static List<Shelf> WrapShapes(this List<Polyline> polylines)
        {
            if (polylines == null)
                return null;
            List<Shelf> shelves = new List<Shelf>();
            foreach (var polyline in polylines)
                shelves.AddRange(polyline.WrapShapes());
            return shelves;
        }

        public static Order AppendLayer(this Order order, ComponentFlag flag = ComponentFlag.Default)
        {
            Batch batch = new Batch();
            // A new list holds the same Shelf items, so later changes to the batch list do not
            // alter Items.
            batch.Shelves = new List<Shelf>(order.Items);
            batch.Status = flag;
            // Any existing batches are replaced, and the same order is returned so calls can be
            // chained.
            order.Batches = new List<Batch>();
            order.Batches.Add(batch);
            return order;
        }
    }
}
