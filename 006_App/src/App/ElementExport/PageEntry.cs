using System.ComponentModel;
using System.Runtime.CompilerServices;
using Autodesk.Revit.DB;
using App.Model;

namespace App.ElementExport
{
    /// <summary>
    /// The base of the review lists' rows. A row
    /// tells its list when a property changes, can be selected and checked, and carries the members
    /// of a source element (the element it shows, its label, description and tooltip).
    /// </summary>
    public class PageEntry : INotifyPropertyChanged
    {
        private bool isSelected;
        private bool isChecked;

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        public bool IsSelected
        {
            get => isSelected;
            set { isSelected = value; OnPropertyChanged(); }
        }

        public bool IsChecked
        {
            get => isChecked;
            set { isChecked = value; OnPropertyChanged(); }
        }

        public ElementId SourceElementId { get; set; }
        public string Label { get; set; }
        public string Description { get; set; }
        public string Tooltip { get; set; }
    }
}
