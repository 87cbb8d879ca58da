/*
 * A mutable struct of four int edges; the default has all four at zero, and its fields are
 * declared top first.
 */
namespace Model.Segments
{
  public struct Margin
  {
    public int Top;
    public int Bottom;
    public int Left;
    public int Right;
  }
}
