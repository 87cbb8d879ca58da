/*
 * Five values, 0 to 4, with Default as zero.
 */
namespace Geometry2
{
  public enum Stage
  {
    Default = 0,
    Projection = 1,
    Closest = 2,
    Section = 3,
    Given = 4,
  }
}
