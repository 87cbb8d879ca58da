/*
 * Gives row editors a string collection dependency property and the command-handler checks and
 * results built on the rows. Replacing the collection runs ResetRows in RowEditorBase, which
 * rebuilds one row per item. CanExecute validates every matching grid control and Execute reads
 * their values, both in grid child order.
 */
using System.Collections.ObjectModel;
using System.Windows.Markup;

namespace App.FormHelpers
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using App.Strings;

    public abstract class ItemEditorBase : RowEditorBase, ICommandHandler
    {
        static ItemEditorBase()
        {
            // Each instance replaces this default collection with its own in the constructor, so
            // editors never share one list.
            ItemEditorBase.ItemsProperty = DependencyProperty.Register(StringTable.CachedString671(), typeof(ObservableCollection<string>), typeof(RowEditorBase), new FrameworkPropertyMetadata(new ObservableCollection<string>(), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(ItemEditorBase.ItemCallbacks.Instance.OnItemsChanged)));
        }

        protected ItemEditorBase()
        {
            // SetCurrentValue leaves any binding on the property in place. The new instance counts
            // as a changed value, so OnItemsChanged runs and the rows are rebuilt from the empty
            // list.
            this.SetCurrentValue(ItemEditorBase.ItemsProperty, (object)new ObservableCollection<string>());
        }

        public ObservableCollection<string> ItemValues
        {
            get => this.GetValue(ItemEditorBase.ItemsProperty) as ObservableCollection<string>;
            set => this.SetValue(ItemEditorBase.ItemsProperty, (object)value);
        }
        

        public static readonly DependencyProperty ItemsProperty;

        /// <summary>
        /// OnAddButtonClick adds this text to the bound items and to a new row, so every added row
        /// starts with it.
        /// </summary>
        protected override object GetItemValue() => (object)StringTable.GetEmptyText();

        /// <summary>
        /// Stops at the first control that fails validation. Unless silent is set, it first shows a
        /// message box whose text comes from GetName. An editor with no matching controls passes.
        /// </summary>
        public virtual bool CanExecute(bool silent)
        {
            foreach (Control control in this.MatchingControls)
            {
                if (!FormValueHelpers.ValidateControl(control, true))
                {
                    if (!silent)
                        MessageBox.Show(this.GetName(), StringTable.CachedString657());
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The selector delegate is built on first use and then kept in a static field, so later
        /// calls reuse it.
        /// </summary>
        public object Execute() => (object)this.MatchingControls.Select<Control, object>(ItemEditorBase.ItemCallbacks.CachedSelector ?? (ItemEditorBase.ItemCallbacks.CachedSelector = ItemEditorBase.ItemCallbacks.Instance.SelectValue)).ToList<object>();

        public virtual string GetName() => $"{StringTable.aWN()}{this.Name}{StringTable.aWn()}";

        #region Nested Types
        [Serializable]
        private sealed class ItemCallbacks
        {
            public static readonly ItemEditorBase.ItemCallbacks Instance = new ();

            public static Func<Control, object> CachedSelector;

            internal object SelectValue(Control control) => FormValueHelpers.ReadControlValue(control);

            /// <summary>
            /// Only replacing the whole collection reaches here, not adding to or removing from it,
            /// and every row is then rebuilt from the new items.
            /// </summary>
            internal void OnItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) => ((ItemEditorBase)(object)d).ResetRows();
        }
    #endregion
    }
}
