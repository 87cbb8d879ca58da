using System;
using System.Collections.Generic;
using Geometry;
using App.Geometry;
using App.Models4;

namespace Analysis
{
    /// <summary>
    /// Static helpers that turn outlines into Record units and wrap them in Order and Shipment
    /// objects.
    /// </summary>
    public static class ShapeConversions
    {
        /// <summary>
        /// Converts a polyline into a list of records, one for each part of the split polyline.
        /// </summary>
        ///
        /// <param name="a">
        /// (Required) The polyline to be converted.
        /// </param>
        ///
        /// <returns>
        /// A list of records holding the parts of the polyline, or null if the input is null.
        /// </returns>
        ///
        public static List<Record> ToUnits(this Polyline a)
        {
            // Check if input is null
            if (a == null) return null;
            else
            {
                // Create an empty list to hold the resulting records
                List<Record> listSolidObjects = new List<Record>();

                // Split the polyline at the split points of its contour
                List<Polyline> listSolidSubObjects = GeometryExtensions2.SplitAtIntersections(a, GeometryExtensions3.ToVertexList(a as Contour, 1e-06, 1e-06), 1e-06);

                // Iterate over each part and create a record for it
                foreach (Polyline solidSubObject in listSolidSubObjects)
                {
                    // Each part of the split becomes its own record, so a polyline with no split
                    // points still yields one record per part returned by the split.
                    Record newRp = new Record();
                    newRp.Details = solidSubObject;
                    listSolidObjects.Add(newRp);
                }

                // Return the list of records
                return listSolidObjects;
            }
        }

        /// <summary>
        /// Converts a list of polylines into a list of records.
        /// </summary>
        ///
        /// <param name="a">
        /// (Required) The list of polylines to be converted.
        /// </param>
        ///
        /// <returns>
        /// A list of records holding the parts of all polylines, or null if the input is null.
        /// </returns>
        ///
        public static List<Record> ToUnits(this List<Polyline> a)
        {
            // Check if input is null
            if (a == null) return null;
            else
            {
                // Create an empty list to hold the resulting records
                List<Record> listSolidObjects = new List<Record>();

                // Iterate over each polyline and convert it to records
                foreach (Polyline compositeObject in a)
                {
                    // A null polyline in the list makes the single-polyline overload return null,
                    // and AddRange throws on a null collection, so every entry must be non-null.
                    listSolidObjects.AddRange(ToUnits(compositeObject));
                }

                // Return the list of records
                return listSolidObjects;
            }
        }

        /// <summary>
        /// Replaces the shipments of an order with a single shipment holding a copy of the order's lines.
        /// </summary>
        ///
        /// <param name="a">
        /// (Required) The order.
        /// </param>
        ///
        /// <param name="b">
        /// (Optional) The role of the new shipment.
        /// DEFAULT: UnitRole.Void
        /// </param>
        ///
        /// <returns>
        /// The same order with its new shipment.
        /// </returns>
        ///
        public static Order AddLayer(this Order a, UnitRole b = UnitRole.Void)
        {
            Shipment nfNew = new Shipment();
            // The new shipment gets its own list, so adding or removing records on it leaves the
            // order's Lines list unchanged; the records themselves are shared.
            nfNew.Items = new List<Record>(a.Lines);
            nfNew.Status = b;
            // Any earlier shipments are discarded rather than kept alongside the new one, so after
            // this call the order always holds exactly one shipment.
            a.Shipments = new List<Shipment>();
            a.Shipments.Add(nfNew);
            return a;
        }
    }
}
