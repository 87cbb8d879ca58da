// Stand-in for System.Management.Automation.WildcardPattern: a file-name wildcard with '*', '?' and
// '[...]' sets; a backtick escapes the next character. Only the members the parts call.
namespace System.Management.Automation
{
    public sealed class WildcardPattern
    {
        private readonly string pattern;

        public WildcardPattern(string pattern)
        {
            this.pattern = pattern ?? throw new ArgumentNullException(nameof(pattern));
        }

        /// <summary>True when the text holds an unescaped '*', '?' or '['.</summary>
        public static bool ContainsWildcardCharacters(string pattern)
        {
            if (string.IsNullOrEmpty(pattern)) return false;
            for (int i = 0; i < pattern.Length; i++)
            {
                char c = pattern[i];
                if (c == '`') { i++; continue; }
                if (c == '*' || c == '?' || c == '[') return true;
            }
            return false;
        }

        public override string ToString() => pattern;
    }
}
