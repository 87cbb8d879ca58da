using Resources;

namespace App.Models
{
    /// <summary>
    /// Shared notifying state for tree and settings entries; all flags start false and raise change
    /// through SetProperty.
    /// </summary>
    public abstract class ObservableBase : ViewModelBase
    {
        private bool isLoading = false;

        /// <summary>
        /// Выбранность Объекта себя и всех вложенных в него
        /// </summary>
        public bool IsLoading { get => isLoading; set => SetProperty(ref isLoading, value, StringTable.GetCachedText693()); }

        /// <summary>
        /// Raises the same property name as EditState.HasChanged and TreeNode.IsChecked.
        /// </summary>
        private bool isSelected = false;

        /// <summary>
        /// Cостояние загрузки
        /// </summary>
        public bool IsSelected { get => isSelected; set => SetProperty(ref isSelected, value, StringTable.GetCachedText692()); }

        private bool isVisible = false;

        /// <summary>
        /// Всегда отображать контейнер вне зависимости от наличия внутри него элементов
        /// </summary>
        public bool IsVisible { get => isVisible; set => SetProperty(ref isVisible, value, StringTable.IsVisibleName()); }

        protected ObservableBase() { }
    }
}
