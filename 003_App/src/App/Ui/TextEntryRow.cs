using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Contouring.Text;
using SettingsModels;

namespace App.Ui
{
    public class TextEntryRow : ValidatableRowBase
    {
        protected override Dictionary<DependencyProperty, string> ColumnBindings => customPropertyToBind;
        private Dictionary<DependencyProperty, string> customPropertyToBind = new Dictionary<DependencyProperty, string>() { { TextBox.TextProperty, StringTable.GetString1() } };

        /// <summary>
        /// Generate the textboxes that will be create for the user control
        /// </summary>
        /// <param name="item">Data of the row</param>
        /// <returns>A new textbox</returns>
        protected override Control CreateRowControl(object item)
        {
            // The tag given to the text box depends on the setting type stored in this control's
            // Tag; other setting types leave it unset.
            TextBox textBox = new SelectAllTextBox();
            if (this.Tag is IntListSetting)
            {
                textBox.Tag = new NamedIndex();
            }
            else if (this.Tag is MultiMeasurementSetting)
            {
                MultiMeasurementSetting setting = (MultiMeasurementSetting)this.Tag;
                // Each new row copies the current Scale and Layout from the setting, so later
                // changes to the setting do not reach rows that already exist.
                textBox.Tag = new MeasurementSetting() { Scale = setting.Scale, Layout = setting.Layout };
            }
            return textBox;
        }

        /// <summary>
        /// Override the name applied to the inputs
        /// </summary>
        /// <returns>The text describing the inputs</returns>
        public override string GetDisplayText()
        {
            // The text names the control, with wording chosen by the setting type, and is used as
            // the warning message when validation fails.
            if (this.Tag is IntListSetting) return StringTable.avs() + this.Name + StringTable.Text591();
            if (this.Tag is MultiMeasurementSetting) return StringTable.avs() + this.Name + StringTable.Text589();
            return StringTable.avs() + this.Name + StringTable.avT();
        }

        public TextEntryRow()
        {
        }
    }
}
