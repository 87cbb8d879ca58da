/*
 * ValidatingRowsControl ties the row list to a string collection in ItemsProperty, and assigning a
 * new collection rebuilds every row. It adds per-row validation, value collection and a
 * description for error messages. TextRowsControl supplies one text box per item and picks each
 * box's Tag from the kind of item held in its own Tag.
 */
using Models2;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Linq;
using static Resources.StringTable;
using System.Windows;
using System.Collections.ObjectModel;
namespace App.ViewModels
{
    public class TextRowsControl : ValidatingRowsControl
    {
        /// <summary>
        /// Each editor's Text binds to its item's path plus the Text010() sub-path.
        /// </summary>
        Dictionary<DependencyProperty, string> bindings = new Dictionary<DependencyProperty, string> {
                    { TextBox.TextProperty, Text010() },
            };
        protected override Dictionary<DependencyProperty, string> ColumnBindings => bindings;
        protected override Control CreateRowControl(object d) {
            var _ = new FocusSelectTextBox();
            // When the control's Tag is neither IntListItem nor DoubleListItem, the box's Tag
            // stays unset.
            if (this.Tag is IntListItem) _.Tag = new IntValueItem();
            else if (this.Tag is DoubleListItem db) _.Tag = new Measurement2 { Multiplier = db.Weight, Section = db.Group };
            return _;
        }
        public override string Describe() =>
            this.Tag is IntListItem ?
            DescriptionPrefix() + this.Name + GetCachedText644()
            : this.Tag is DoubleListItem ?
            DescriptionPrefix() + this.Name + GetCachedText642()
            : DescriptionPrefix() + this.Name + TextDescriptionSuffix();
    }

    public abstract class ValidatingRowsControl : RowListControlBase, IFetcher
    {
        /// <summary>
        /// The owner type is RowListControlBase. The callback runs ResetRows whenever a new
        /// collection is assigned, including through two-way binding.
        /// </summary>
        public static readonly DependencyProperty ItemsProperty =
            DependencyProperty.Register(GetCachedText657(), typeof(ObservableCollection<string>), typeof(RowListControlBase),
                new FrameworkPropertyMetadata(new ObservableCollection<string>(), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
                , (d, e) => { ((ValidatingRowsControl)d).ResetRows(); })
            );
        public ObservableCollection<string> Items { get => (GetValue(ItemsProperty) as ObservableCollection<string>); set => SetValue(ItemsProperty, value); }

        protected ValidatingRowsControl() {
            // Each instance gets its own collection instead of sharing the single metadata
            // default, and the change callback runs ResetRows.
            SetCurrentValue(ItemsProperty, new ObservableCollection<string>());
        }

        protected override object GetRowSource() {
            // A new row's item is the string from Text010(), the same call that supplies the
            // binding sub-path.
            return Text010();
        }
        
        /// <summary>
        /// Stops at the first row that fails validation and shows Describe() unless silent; with no
        /// rows it returns true.
        /// </summary>
        public virtual bool Apply(bool silent) {
            foreach (var _ in this.RowControls) {
                if (!FormExtensions.ValidateControl(_, true)) {
                    if (!silent) MessageBox.Show(this.Describe(), GetCachedText643());
                    return false;
                }
            }
            return true;
        }
        public object Fetch() {
            // Values come in RowGrid child order, one for each row editor.
            return this.RowControls.Select(_ => FormExtensions.GetControlValue(_)).ToList();
        }
        public virtual string Describe() {
            return DescriptionPrefix() + this.Name + TextDescriptionSuffix();
        }
    }
}
