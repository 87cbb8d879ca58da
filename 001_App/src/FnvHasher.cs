/// <summary>
/// Hashes each UTF-16 char of a string with 32-bit FNV-1a; null yields 0, empty the offset basis.
/// </summary>
internal sealed class FnvHasher
{
  internal static uint ComputeFnv1aHash(string text)
  {
    uint hash = default;
    if (text != null)
    {
      hash = 2166136261u;
      for (int i = 0; i < text.Length; i++)
      {
        hash = (text[i] ^ hash) * 16777619u;
      }
    }
    return hash;
  }
}
