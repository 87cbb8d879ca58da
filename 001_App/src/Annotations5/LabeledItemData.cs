/*
 * Passes the description and help to ActionAttribute, wraps the string value in NamedValue, and
 * always fixes the side kind to SideKind.BestPractice.
 */
using App.Attributes;
using Model.Sides;

namespace Annotations5
{
  public class LabeledItemData : ActionAttribute
  {
    public LabeledItemData(
      string description
      , string help
      , string value
      )
      : base(description, help, new NamedValue(value), SideKind.BestPractice) { }
  }
}
