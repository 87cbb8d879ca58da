/*
 * A mutable struct of four int edges; the default value has all four set to zero.
 */
namespace App.ViewModels
{
  public struct Bounds
  {
    public int Left;
    public int Top;
    public int Right;
    public int Bottom;
  }
}
