/*
 * Gives ItemEditorBase a PathSegmentButton editor whose Segments come from ControlNames. It also
 * supplies one property-binding entry, keyed on PathButtonBase.PathTextProperty, with the string
 * from StringTable.GetEmptyText().
 */
using System.Windows.Controls;
using App.Strings;

namespace App.FormHelpers
{
    public class ConfigurableControlFactory : ItemEditorBase
    {
        protected override Control CreateEditorControl(object d) 
        {
            // ControlNames is read when each control is created, so a later change to it affects
            // only controls made afterwards.
            return new PathSegmentButton() { Segments = ControlNames };
        }
        /// <summary>
        /// Names handed to the created control.
        /// </summary>
        public string[] ControlNames { get; set; } = null;

        protected override System.Collections.Generic.Dictionary<System.Windows.DependencyProperty, string> PropertyBindings => propertyBindings;

        /// <summary>
        /// This is an instance field, so each factory holds its own dictionary.
        /// </summary>
        private System.Collections.Generic.Dictionary<System.Windows.DependencyProperty, string> propertyBindings = new ()
        {
            { PathButtonBase.PathTextProperty, StringTable.GetEmptyText() }

        };
    }
}
