namespace App.Metrics2
{
  /// <summary>
  /// Contiguous 0 to 2.
  /// </summary>
  public enum NoteKind
  {
    Value0 = 0,
    Value1 = 1,
    Value2 = 2,
  }
}
