using System;
using System.Windows;
using System.Collections.ObjectModel;
using Contouring.Text;

namespace App.Ui
{
    /// <summary>
    /// Row control whose rows come from a bindable observable collection.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class CollectionHost<T> : DynamicRowsControl where T : new()
    {
        /// <summary>
        /// Each instance starts with its own empty collection.
        /// </summary>
        public static readonly DependencyProperty ItemsProperty = DependencyProperty.Register(StringTable.Text604(), typeof(ObservableCollection<T>),
    typeof(CollectionHost<T>),
    new FrameworkPropertyMetadata(new ObservableCollection<T>(),
        FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
        OnItemsChanged));

        /// <summary>
        /// Source of this observable collection.
        /// </summary>
        public ObservableCollection<T> Items
        {
            get
            {
                return GetValue(ItemsProperty) as ObservableCollection<T>;
            }
            set
            {
                SetValue(ItemsProperty, value);
            }
        }

        protected CollectionHost()
        {
            SetCurrentValue(ItemsProperty, new ObservableCollection<T>());
        }

        /// <summary>
        /// Creates a new instance of the row item type.
        /// </summary>
        /// <returns></returns>
        protected override object CreateRowData()
        {
            return Activator.CreateInstance(typeof(T) );
        }

        /// <summary>
        /// Rows are rebuilt only when the whole collection is replaced; adding or removing items
        /// does not raise this callback.
        /// </summary>
        static void OnItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((CollectionHost<T>)d).RebuildRows();
        }
    }
}
