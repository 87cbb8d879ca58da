/*
 * Three values, 0 to 2; Default is another name for Value0.
 */
namespace Model.Choices
{
  public enum ChoiceKind
  {
    Value0 = 0,
    Default = Value0,
    Value1 = 1,
    Value2 = 2,
  }
}
