/*
 * A read-only labelled pair with a key, a value, extra data, a lock state and a Confirmed flag
 * that, as a bool?, can also be null.
 */
namespace FilterModel
{
  public interface IPair
  {
    string Label { get; }

    object Value { get; }

    object Extra { get; }

    string Key { get; }

    bool IsLocked { get; }

    bool? Confirmed { get; }
  }
}
