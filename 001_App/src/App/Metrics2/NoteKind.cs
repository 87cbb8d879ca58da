/*
 * Three change kinds, added, removed and modified, numbered 0 to 2.
 */
namespace App.Metrics2
{
  public enum NoteKind
  {
    Added = 0,
    Removed = 1,
    Modified = 2,
  }
}
