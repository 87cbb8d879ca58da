namespace Model.Sides
{
  /// <summary>
  /// Two values. Default (0) is the default; Hide, Out and BestPractice name the other.
  /// </summary>
  public enum SideKind
  {
    Default = 0,
    Hide = 1,
    Out = Hide,
    BestPractice = Hide,
  }
}
