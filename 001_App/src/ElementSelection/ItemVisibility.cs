using System.Collections.Generic;
using System.Reflection;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using App.Models;

namespace ElementSelection
{
    /// <summary>
    /// A command as the command and ribbon browsers list it: its method, parameters, texts,
    /// images and state. The two browsers name some members differently; those names share one
    /// value here.
    /// </summary>
    public class ItemVisibility : ObservableBase
    {
        public MethodInfo Method { get; set; }

        public List<Configuration.AppSettings> Parameters { get; set; }

        public ImageSource Image { get; set; }

        public SolidColorBrush AccentBrush { get; set; }
        public SolidColorBrush Brush { get => AccentBrush; set => AccentBrush = value; }

        public string Caption { get; set; }
        public string Description { get => Caption; set => Caption = value; }

        public string Documentation { get; set; }

        public string HelpUrl { get; set; }
        public bool HasHelpUrl { get; set; }

        public BitmapImage PreviewImage { get; set; }
        public BitmapImage HelpImage { get => PreviewImage; set => PreviewImage = value; }

        /// <summary>Whether the command may run (it is not excluded).</summary>
        public bool IsAvailable { get; set; }
        public bool IsIncluded { get => IsAvailable; set => IsAvailable = value; }

        public bool IsInRibbon { get; set; }

        public string Status { get; set; }
        public string StatusText { get => Status; set => Status = value; }

        /// <summary>Whether the item matched the last search text.</summary>
        public bool IsMatch { get; set; }

        public bool IsHidden { get; set; }

        /// <summary>The group headers of the command browser read the selection as checked.</summary>
        public bool IsChecked { get => IsSelected; set => IsSelected = value; }
    }
}
