using System.Collections.ObjectModel;
using App.ElementExport;

namespace CategoryEditor
{
    public partial class CategorySettingsViewModel
    {
        /// <summary>The setting cards, under the name the cards reach them by.</summary>
        public ObservableCollection<TagConfigViewModel> Configurations => Configs;
    }
}
