/*
 * Defines a row type whose control is a PathSelectButton given the Values array. It has the same
 * single SelectedPath column binding.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Contouring.Text;

namespace App.Ui
{
    public class ValuesItem : ValidatableRowBase
    {
        private string[] _itemsSource;
        public string[] Values
        {
            get { return _itemsSource; }
            set { _itemsSource = value; }
        }
        protected override Control CreateRowControl( object dataContext )
        {
            // Values is read each time a row control is created, so an array assigned later
            // reaches only the rows created after it.
            return new PathSelectButton { Paths = Values};
        }
        protected override Dictionary<DependencyProperty , string> ColumnBindings
        {
            get
            {
                return _dict;
            }
        }

        Dictionary<DependencyProperty , string> _dict = new Dictionary<DependencyProperty , string>(  )
        {
            { PathDisplayButton.SelectedPathProperty, StringTable.GetString1() }
        };
    }
}
