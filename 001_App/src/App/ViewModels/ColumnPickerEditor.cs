/*
 * Each row of this editor is a RecentPathButton that offers the ColumnNames choices.
 * ColumnBindings binds SelectedPathProperty through its single entry.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Resources;

namespace App.ViewModels {

    public class ColumnPickerEditor : ValidatingRowsControl {
        /// <summary>
        /// ColumnNames is read only when each row is created, so assign it before the rows are
        /// built.
        /// </summary>
        protected override Control CreateRowControl(object typedParameter) {
            return new RecentPathButton() { RecentPaths = ColumnNames };
        }

        public string[] ColumnNames { get; set; }

        protected override Dictionary<DependencyProperty, string> ColumnBindings { get { return _columnBindings; } }
        private Dictionary<DependencyProperty, string> _columnBindings = new Dictionary<DependencyProperty, string>(){ {
            TruncatedPathButton.SelectedPathProperty, StringTable.Text010()
            }
        };
    }
}
