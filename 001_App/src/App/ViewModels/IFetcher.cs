/*
 * A contract to fetch an object, apply a bool and get a bool back, and describe itself as text.
 */
namespace App.ViewModels
{
  public interface IFetcher
  {
    object Fetch();

    bool Apply(bool value);

    string Describe();
  }
}
