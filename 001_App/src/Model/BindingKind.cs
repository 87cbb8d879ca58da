namespace Model
{
  /// <summary>
  /// Contiguous 0 to 3. This is the type of IBindingSet.Kind.
  /// </summary>
  public enum BindingKind
  {
    Value0 = 0,
    Value1 = 1,
    Value2 = 2,
    Value3 = 3
  }
}
