using System.Collections.Generic;
using System.Linq;
using App.Geometry;
using Diagnostics;
using Model;
using Models;
using Resources;
using Curve2 = Geometry.Curve2;

namespace Valuation
{
    /// <summary>
    /// Written from its caller, Geometry4.ModelFactory.CreateShellModel (r22geo4, guess): a wall
    /// (PaymentRecord, the record CreatePaymentRecord raises from a base curve) given by its closed
    /// outline and openings, built as CreateReceiptRecord builds a region from the same arguments.
    /// </summary>
    public static partial class ShapeFactory
    {
        public static PaymentRecord CreateShell(ConvertedValue a, Curve2 b, IEnumerable<Curve2> c)
        {
            if (a == null || b == null)
            {
                Logger.LogError(StringTable.PaymentInputMissing());
                return null;
            }

            List<Curve2> list = null;
            if (c != null && c.Count() > 0)
                list = c.ToList();

            var d = GeometryFactory.DecomposeShape(b, list, 1e-06);
            if (d == null)
            {
                Logger.LogError(StringTable.PaymentShapeFailed());
                return null;
            }

            return new PaymentRecord {Receipt = a, Issuer = d};
        }
    }
}
