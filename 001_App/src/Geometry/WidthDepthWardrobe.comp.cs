/*
 * Holds floating-point tolerances of 1e-9, 1e-6 and 1e-3, plus a step that is also 1e-6.
 */
namespace Geometry {
    public static class Tolerance {
        
        public const double NanoEpsilon = 1E-09;
        
        public const double MicroEpsilon = 1E-06;
        
        public const double MilliEpsilon = 0.001;
        
        public const double MicroStep = 1E-06;
    }
}
