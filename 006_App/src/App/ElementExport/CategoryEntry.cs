namespace App.ElementExport
{
    /// <summary>
    /// A category row of the settings editor's category lists: its name
    /// and its built-in category id (<c>CategoryId</c>), checked and selected like the other rows.
    /// </summary>
    public class CategoryEntry : PageEntry
    {
        public string Name { get; set; }

        public long CategoryId { get; set; }
    }

    /// <summary>
    /// A discipline row of the category filter: checked, unchecked or,
    /// when only some of its categories are checked, neither (null).
    /// </summary>
    public class DisciplineItem : System.ComponentModel.INotifyPropertyChanged
    {
        private bool? isChecked;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public Fentetor.Data.UnderlayDiscipline Discipline { get; set; }

        public string Name { get; set; }

        public bool? IsChecked
        {
            get => isChecked;
            set
            {
                isChecked = value;
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(nameof(IsChecked)));
            }
        }
    }
}
