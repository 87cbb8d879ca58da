/*
 * Three named double constants; because they are const, their values are compiled into each caller
 * that uses them.
 */
namespace Geo.AngleUnits
{
  public static class AngleUnits2
  {
    public const double ArcSecondPerRadian = 0.000780368637062501;
    public const double ArcMinutePerRadian = 0.0001595272235916;
    public const double DegreePerRadian = 0.00174532925199433;
  }
}
