/*
 * Three values: Default (0), Endpoint (1) and a plain Value2.
 */
namespace Geometry2
{
  public enum Lane
  {
    Default = 0,
    Endpoint = 1,
    Value2 = 2,
  }
}
