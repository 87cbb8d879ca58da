using System.Linq;

namespace TextUtilities
{
    /// <summary>Text clean-up of the tag search.</summary>
    public static class TextNormalizer
    {
        /// <summary>The text without its punctuation and white space.</summary>
        public static string RemoveAllPunctuationAndSpace(string text) =>
            new string(text.Where(c => !char.IsPunctuation(c) && !char.IsWhiteSpace(c)).ToArray());
    }
}
