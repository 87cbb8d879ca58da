// Missing own type written from its callers: the settings' colours (System.Drawing) as WPF colours for
// the result rows. It is part 001's Conversion.ToMediaColor under the commands' name.
using App.Features;

namespace xcab743cb8dda0bb6
{
    public static class ColorPalette
    {
        public static System.Windows.Media.Color ToColor(System.Drawing.Color color) => color.ToMediaColor();
    }
}
