using App.Models4;

namespace Analysis
{
    public static partial class GeometryExtensions
    {
        /// <summary>
        /// The lambda cache ComputeWeight reads: each shipment's own value is its area weighted by
        /// its magnitudes, ComputeLength (the shipment counterpart of the order's area times
        /// thickness).
        /// </summary>
        private sealed partial class DelegateCache
        {
            internal static readonly DelegateCache Instance = new DelegateCache();

            internal double ReadLength(Shipment shipment) => ComputeLength(shipment);

            // GetInlierArcs' readings: the height of a point and its negative, so the two maxima
            // are the top and the bottom of the outline and the pieces kept are the sides running
            // from one to the other (as its siblings in GetAllResults, FindNearestEdge and
            // FindWidestCrossing pick the lowest and highest piece by Z).
            internal double ReadZ(Geometry.Vector3D point) => point.Z;
            internal double ReadNegativeZ(Geometry.Vector3D point) => -point.Z;

            // PartitionAtoms' kind tests: each bucket holds
            // the orders of the kind its lambda names (Priority), or the shipments of the role it
            // names (Status); the cache fields hold the delegates made on first use.
            internal static System.Func<Order, bool> CachedKindYf;
            internal bool IsKindYf(Order order) => order != null && (order.Priority == UnitCode.Yf);
            internal static System.Func<Order, bool> CachedKindYg;
            internal bool IsKindYg(Order order) => order != null && (order.Priority == UnitCode.Yg);
            internal static System.Func<Order, bool> CachedKindYH;
            internal bool IsKindYH(Order order) => order != null && (order.Priority == UnitCode.YH);
            internal static System.Func<Order, bool> CachedKindYh;
            internal bool IsKindYh(Order order) => order != null && (order.Priority == UnitCode.Yh);
            internal static System.Func<Order, bool> CachedKindYiOrYj;
            internal bool IsKindYiOrYj(Order order) => order != null && (order.Priority == UnitCode.Yi || order.Priority == UnitCode.Yj);
            internal static System.Func<Order, bool> CachedKindYK;
            internal bool IsKindYK(Order order) => order != null && (order.Priority == UnitCode.YK);
            internal static System.Func<Order, bool> CachedCompact;
            internal bool IsCompact(Order order) => order != null && (order.Priority == UnitCode.Compact);
            internal static System.Func<Order, bool> CachedKindYl;
            internal bool IsKindYl(Order order) => order != null && (order.Priority == UnitCode.Yl);
            internal static System.Func<Order, bool> CachedKindYmOrYn;
            internal bool IsKindYmOrYn(Order order) => order != null && (order.Priority == UnitCode.Ym || order.Priority == UnitCode.Yn);
            internal static System.Func<Order, bool> CachedKindYoOrYp;
            internal bool IsKindYoOrYp(Order order) => order != null && (order.Priority == UnitCode.Yo || order.Priority == UnitCode.Yp);
            internal static System.Func<Shipment, bool> CachedShapeYA;
            internal bool IsShapeYA(Shipment shipment) => shipment != null && (shipment.Status == UnitRole.YA);
            internal static System.Func<Shipment, bool> CachedShapeYa;
            internal bool IsShapeYa(Shipment shipment) => shipment != null && (shipment.Status == UnitRole.Ya);
            internal static System.Func<Shipment, bool> CachedShapeYB;
            internal bool IsShapeYB(Shipment shipment) => shipment != null && (shipment.Status == UnitRole.YB);
            internal static System.Func<Shipment, bool> CachedShapeYb;
            internal bool IsShapeYb(Shipment shipment) => shipment != null && (shipment.Status == UnitRole.Yb);
            internal static System.Func<Shipment, bool> CachedShapeYC;
            internal bool IsShapeYC(Shipment shipment) => shipment != null && (shipment.Status == UnitRole.YC);
            internal static System.Func<Shipment, bool> CachedShapeYc;
            internal bool IsShapeYc(Shipment shipment) => shipment != null && (shipment.Status == UnitRole.Yc);
            internal static System.Func<Shipment, bool> CachedShapeYdOrYe;
            internal bool IsShapeYdOrYe(Shipment shipment) => shipment != null && (shipment.Status == UnitRole.Yd || shipment.Status == UnitRole.Ye);
            internal static System.Func<Shipment, bool> CachedShapeYD;
            internal bool IsShapeYD(Shipment shipment) => shipment != null && (shipment.Status == UnitRole.YD);
            internal static System.Func<Shipment, bool> CachedShapeYE;
            internal bool IsShapeYE(Shipment shipment) => shipment != null && (shipment.Status == UnitRole.YE);
            internal static System.Func<Shipment, bool> CachedShapeYF;
            internal bool IsShapeYF(Shipment shipment) => shipment != null && (shipment.Status == UnitRole.YF);
        }
    }
}
