/*
 * Each row of this editor is a FolderBrowseButton, and SelectedPathProperty is bound through the
 * one-entry ColumnBindings map.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Resources;

namespace App.ViewModels {

    public class SimpleEditor : ValidatingRowsControl {
        /// <summary>
        /// The typed parameter is ignored; every row gets a new button.
        /// </summary>
        protected override Control CreateRowControl(object typedParameter) {
            return new FolderBrowseButton();
        }

        protected override Dictionary<DependencyProperty, string> ColumnBindings { get { return _columnBindings; } }
        private Dictionary<DependencyProperty, string> _columnBindings = new Dictionary<DependencyProperty, string>()
        {
            {
                TruncatedPathButton.SelectedPathProperty, StringTable.Text010()
            }
        };
    }
}
