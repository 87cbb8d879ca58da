using System;
using App.Core;
using Contouring.Text;
using Diagnostics2;
namespace BsonCodec
{
    /// <summary>
    /// Writes the name, then the tag list prefix and the tags joined by the tag separator, for
    /// ParseTags to read back.
    /// </summary>
    public static class TagSetFormatter
    {
        public static string FormatTags(this IResettable _o)
        {
            if (_o == null)
            {
                Logger.LogError("Tags exporting was not considered relevant. A Tag object must not be null!");
                return StringTable.GetString1();
            }

            string text = (!string.IsNullOrWhiteSpace(_o.Name)) ? _o.Name : StringTable.GetString1();
            if (_o.Tags.Count > 0)
            {
                text += StringTable.TagListPrefix();
                foreach (string current in _o.Tags)
                {
                    text = text + current + StringTable.TagSeparator();
                }
                // Removes the separator after the last tag; set order decides tag order.
                text = text.TrimSuffix(StringTable.TagSeparator());
            }
            return text;
        }

        private static string TrimSuffix(this string _string, string _trim)
        {
            if (_string != default && _trim != default && _string.EndsWith(_trim))
            {
                return _string.Substring(0, _string.Length - _trim.Length);
            }
            return _string;
        }
    }
}
