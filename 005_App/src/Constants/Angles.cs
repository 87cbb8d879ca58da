/*
 * Holds three shared double constants. Because they are const, their values are compiled into
 * every caller, so changing one requires rebuilding the callers.
 */
namespace Constants
{
    public static class Angles
    {
        public const double DegreesPerRadianInverse = 0.0001595272235916;
        public const double SmallTolerance = 0.000780368637062501;
        public const double DegreesToRadians = 0.00174532925199433;
    }
}
