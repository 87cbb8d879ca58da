using System.Windows;
using System.Windows.Media;

namespace VisualHelpers
{
    /// <summary>Visual tree lookups of the part's windows.</summary>
    public static partial class TreeHelper
    {
        /// <summary>The nearest element of the type above the given one in the visual tree, or null.</summary>
        public static T FindParent<T>(DependencyObject element) where T : DependencyObject
        {
            for (DependencyObject current = element; current != null; current = VisualTreeHelper.GetParent(current))
                if (current is T match) return match;
            return null;
        }

        /// <summary>A name in capitals written apart: "TagLinkedElements" gives "Tag Linked Elements".</summary>
        public static string ToSpace(string name) => System.Text.RegularExpressions.Regex.Replace(name, "(?<=[a-z0-9])(?=[A-Z])", " ");
    }
}
