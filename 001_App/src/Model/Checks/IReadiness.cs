/*
 * A single-method check that reports whether the implementer is ready.
 */
namespace Model.Checks
{
  public interface IReadiness
  {
    bool IsReady();
  }
}
