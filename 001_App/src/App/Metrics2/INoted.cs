/*
 * A record holding note text, a caption, a hint and two untyped object slots.
 */
using App.Contracts3;

namespace App.Metrics2
{
  public interface INoted : IRecord
  {
    string Hint { get; set; }

    object Extra { get; set; }

    string Text { get; set; }

    string Caption { get; set; }

    object Data { get; set; }
  }
}
