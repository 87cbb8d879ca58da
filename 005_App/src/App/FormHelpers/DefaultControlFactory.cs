/*
 * Gives ItemEditorBase a FolderPickerButton editor and the same single binding entry on
 * PathButtonBase.PathTextProperty that ConfigurableControlFactory uses.
 */
using System.Windows.Controls;
using App.Strings;

namespace App.FormHelpers
{
    public class DefaultControlFactory : ItemEditorBase
    {
        protected override Control CreateEditorControl(object d) 
        {
            // Each call builds a new button.
            return new FolderPickerButton();
        }

        protected override System.Collections.Generic.Dictionary<System.Windows.DependencyProperty, string> PropertyBindings => propertyBindings;

        /// <summary>
        /// Per-instance dictionary with one entry; its value is the string from
        /// StringTable.GetEmptyText().
        /// </summary>
        private System.Collections.Generic.Dictionary<System.Windows.DependencyProperty, string> propertyBindings = new ()
        {
            { PathButtonBase.PathTextProperty, StringTable.GetEmptyText() }
        };
    }
}
