using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Contouring.Text;

namespace App.Ui
{
    /// <summary>
    /// Base of <see cref="DynamicRowsControl"/> whose rows are kept in a string collection and can be validated.
    /// </summary>
    public abstract class ValidatableRowBase : DynamicRowsControl, IRowContainer
    {
        /// <summary>
        /// Each instance starts with its own empty collection, and the property binds two-way by
        /// default.
        /// </summary>
        public static readonly DependencyProperty RowValuesProperty = DependencyProperty.Register(
            StringTable.Text604(),
            typeof(ObservableCollection<string>),
            typeof(DynamicRowsControl),
            new FrameworkPropertyMetadata(new ObservableCollection<string>(), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnRowValuesChanged));

        public ObservableCollection<string> RowValues
        {
            get => GetValue(RowValuesProperty) as ObservableCollection<string>;
            set => SetValue(RowValuesProperty, value);
        }

        protected ValidatableRowBase()
        {
            SetCurrentValue(RowValuesProperty, new ObservableCollection<string>());
        }

        /// <summary>
        /// A new row starts with this text, and the add handler appends it to RowValues.
        /// </summary>
        protected override object CreateRowData() { return StringTable.GetString1(); }

        //Methods
        /// <summary>
        /// Check every row control
        /// </summary>
        /// <returns>False if a control is not valid, True otherwise</returns>
        public virtual bool Validate(bool dialogBoxes)
        {
            //Loop controls
            foreach (Control item in RowControls)
            {
                // Rows are checked in order, and checking stops at the first invalid one, so at
                // most one warning is shown.
                if (!ViewHelpers.ValidateControl(item, true))
                {
                    // The warning box is shown only when dialogBoxes is false.
                    if (!dialogBoxes) { MessageBox.Show(GetDisplayText(), StringTable.Text590()); }
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Read the value of every row control
        /// </summary>
        public object GetRowValues()
        {
            // Values are read from the controls, not the collection, in row order. The result is a
            // List<object>.
            return RowControls.Select(control => ViewHelpers.ReadControlValue(control)).ToList<object>();
        }

        /// <summary>
        /// Text describing the inputs
        /// </summary>
        public virtual string GetDisplayText()
        {
            return StringTable.avs() + this.Name + StringTable.avT();
        }

        /// <summary>
        /// Any replacement of the collection rebuilds every row. Adding or removing items inside
        /// the same collection does not come through here; the buttons handle those changes
        /// themselves.
        /// </summary>
        private static void OnRowValuesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ValidatableRowBase)d).RebuildRows();
        }
    }
}
