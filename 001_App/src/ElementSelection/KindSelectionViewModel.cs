/*
 * Offers every Layer value except ModelView and None as a checkable option, sorted by enum name.
 * The checks mirror the disciplines held by the tertiary service: they are read once in the
 * constructor and written back by ApplyKinds.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using App.Models;
using Model.Options;
using Geometry5;


namespace ElementSelection
{
    public class KindSelectionViewModel : ViewModelBase
    {
        ObservableCollection<EnumOption> items;

        public ObservableCollection<EnumOption> Items
        {
            get { return items; }
            set { items = value; }
        }

        public KindSelectionViewModel()
        {
            Items = new(Enum.GetValues(typeof(Layer))
            .Cast<Layer>()
            .Where(x => !(x == Layer.ModelView || x == Layer.None))
            .Select(x => new EnumOption(x))
            .OrderBy(x => x.EnumName));

            // Each discipline already stored in the service is shown checked; every other option
            // keeps the state EnumOption starts with.
            foreach (var item in RevitApplication.Current.TertiaryService.Disciplines)
            {
                Items.FirstOrDefault(x => x.EnumValue == item).IsEnabled = true;
            }
        }

        /// <summary>
        /// Replaces the service's disciplines with the values of all options that are currently
        /// checked.
        /// </summary>
        public void ApplyKinds()
        {
            RevitApplication.Current.TertiaryService.Disciplines =
            Items.Where(x => x.IsEnabled).Select(x => x.EnumValue);
        }
    }
}
