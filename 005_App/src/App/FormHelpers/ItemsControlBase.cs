using System.Collections.ObjectModel;
using System.Windows;
using App.Strings;


namespace App.FormHelpers
{
    /// <summary> Base for editors bound to a collection of items
    /// </summary>
    /// <typeparam name="T0">Define type for usage context </typeparam>
    public abstract class ItemsControlBase<T0> : RowEditorBase where T0 : new()
    {
        /// <summary>
        /// Bound two-way by default; assigning a new collection rebuilds the rows through
        /// ResetRows.
        /// </summary>
        public ObservableCollection<T0> Items
        {
            get { return GetValue(ItemsProperty) as ObservableCollection<T0>; }
            set { SetValue(ItemsProperty, value); }
        }

        protected ItemsControlBase()
        {
            SetCurrentValue(ItemsProperty, new ObservableCollection<T0>());
        }

        /// <summary>
        /// Each instance replaces the default collection in the metadata with its own in the
        /// constructor, so editors never share one list.
        /// </summary>
        public static readonly DependencyProperty ItemsProperty =
        DependencyProperty.Register(StringTable.CachedString671(), typeof(ObservableCollection<T0>), typeof(ItemsControlBase<T0>), new FrameworkPropertyMetadata(new ObservableCollection<T0>(), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((ItemsControlBase<T0>)d).ResetRows()));

        /// <summary>
        /// Each new row gets a fresh T0 from its parameterless constructor, which the new()
        /// constraint guarantees.
        /// </summary>
        protected override object GetItemValue()
        {
            return new T0();
        }
    }
}
