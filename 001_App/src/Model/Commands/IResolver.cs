/*
 * A contract with Connect to a string target, Reset, and Resolve, which maps a string key to a
 * string.
 */
namespace Model.Commands
{
  public interface IResolver
  {
    void Connect(string target);

    void Reset();

    string Resolve(string key);
  }
}
