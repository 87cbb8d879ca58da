/// <summary>
/// Hashes a string FNV-1a style, XORing in each UTF-16 char and then multiplying with wraparound;
/// null gives 0.
/// </summary>
internal sealed class Fnv1aHasher2
{
    internal static uint Fnv1aHash(string key)
    {
        uint num = default(uint);{
        if (key != null) {
          num = 2166136261;
          for (var index = 0; index < key.Length; ++index) {
            num = ((uint) key[index] ^ num) * 16777619U;
          }
        }}
        return num;
    }
}
