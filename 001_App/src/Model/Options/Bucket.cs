namespace Model.Options
{
  /// <summary>
  /// Contiguous 0 to 5: the disciplines ElementCategory names in its Disciplines attributes. The
  /// default is Architecture.
  /// </summary>
  public enum Bucket
  {
    Architecture = 0,
    Structure = 1,
    Mechanical = 2,
    Electrical = 3,
    Piping = 4,
    Infrastructure = 5,
    // Named by BuildDisciplineCategories and by no discipline data.
    Coordination = 6,
  }
}
