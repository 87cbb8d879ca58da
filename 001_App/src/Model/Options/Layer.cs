/*
 * Nine values, 0 to 8; None is zero, so an unset field holds None.
 */
namespace Model.Options
{
  public enum Layer
  {
    None = 0,
    ModelView = 1,
    Value2 = 2,
    Value3 = 3,
    FloorPlan = 4,
    Section = 5,
    ThreeD = 6,
    Value7 = 7,
    Of = 8,
  }
}
