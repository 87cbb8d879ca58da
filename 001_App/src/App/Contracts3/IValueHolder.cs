/*
 * Holds one settable object Value, so any type can be stored and must be cast back on read.
 */
namespace App.Contracts3
{
  public interface IValueHolder : Attribute2, IRecord
  {
    object Value { get; set; }
  }
}
