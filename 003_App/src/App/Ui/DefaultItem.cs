/*
 * Defines a row type that creates a new FolderSelectButton for each row and binds one column, the
 * SelectedPath dependency property.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Contouring.Text;

namespace App.Ui
{
    public class DefaultItem : ValidatableRowBase
    {
        protected override Control CreateRowControl( object dataContext )
        {
            return new FolderSelectButton();
        }
        protected override Dictionary<DependencyProperty , string> ColumnBindings
        {
            get
            {
                return _dict;
            }
        }

        /// <summary>
        /// Each instance builds its own copy of this dictionary. Its single entry pairs
        /// PathDisplayButton.SelectedPathProperty with a name taken from StringTable.
        /// </summary>
        Dictionary<DependencyProperty , string> _dict = new Dictionary<DependencyProperty , string>(  )
        {
            { PathDisplayButton.SelectedPathProperty, StringTable.GetString1() }
        };

       
    }
}
