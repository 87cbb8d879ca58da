using App.Models4;

namespace Analysis
{
    public static partial class GeometryExtensions
    {
        /// <summary>
        /// The lambda cache ComputeWeight reads, held by no file: each shipment's own value is its
        /// area weighted by its magnitudes, ComputeLength (guess: the shipment counterpart of the
        /// order's area times thickness).
        /// </summary>
        private sealed partial class DelegateCache
        {
            internal static readonly DelegateCache Instance = new DelegateCache();

            internal double ReadNfValue(Shipment shipment) => ComputeLength(shipment);
        }
    }
}
