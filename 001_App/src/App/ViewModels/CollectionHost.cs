using System.Collections.ObjectModel;
using System.Windows;
using Resources;

namespace App.ViewModels {

    /// <summary>
    /// Класс-наследник <see cref="RowListControlBase"/>, описывающий динамическую коллекцию объектов типа, указанного в обобщении.
    /// </summary>
    public abstract class CollectionHost<T0> : RowListControlBase where T0 : new() {
        /// <summary>
        /// Each control starts with its own empty collection. Replacing Items rebuilds the rows.
        /// </summary>
        public static readonly DependencyProperty ItemsProperty = DependencyProperty.Register(StringTable.GetCachedText657(), typeof(ObservableCollection<T0>),
            typeof(CollectionHost<T0>), new FrameworkPropertyMetadata(new ObservableCollection<T0>(), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((CollectionHost<T0>)d).ResetRows()));

        public ObservableCollection<T0> Items {
            get { return GetValue(ItemsProperty) as ObservableCollection<T0>; }
            set { SetValue(ItemsProperty, value); }
        }

        protected CollectionHost() {
            SetCurrentValue(ItemsProperty, new ObservableCollection<T0>());
        }

        protected override object GetRowSource() {
            // Each new row is bound to a fresh default T0, which is why T0 needs a parameterless
            // constructor.
            return new T0();
        }
    }
}
