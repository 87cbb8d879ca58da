using System.Collections.Generic;
using System.Reflection;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using App.Models;

namespace ElementSelection
{
    /// <summary>
    /// A command as the command and ribbon browsers list it: its method, parameters, texts,
    /// images and state.
    /// </summary>
    public class ItemVisibility : ObservableBase
    {
        public MethodInfo Method { get; set; }

        public List<Configuration.AppSettings> Parameters { get; set; }

        public ImageSource Image { get; set; }

        public SolidColorBrush AccentBrush { get; set; }

        public string Caption { get; set; }

        public string Documentation { get; set; }

        public string HelpUrl { get; set; }
        public bool HasHelpUrl { get; set; }

        public BitmapImage PreviewImage { get; set; }

        /// <summary>Whether the command may run (it is not excluded).</summary>
        public bool IsAvailable { get; set; }

        public bool IsInRibbon { get; set; }

        public string Status { get; set; }

        /// <summary>Whether the item matched the last search text.</summary>
        public bool IsMatch { get; set; }

        public bool IsHidden { get; set; }
    }
}
