namespace App.Models2
{
    /// <summary>
    /// Filter item. IsExpanded starts true, while Name3 starts null.
    /// </summary>
    public class FilterItem : App.Core.EntityBase
    {
        private string _tabName;
        private bool _ShowDisabled = true;

        public virtual string Name3
        {
            get => _tabName;
            set => _tabName = value;
        }

        public virtual bool IsExpanded
        {
            get => _ShowDisabled;
            set => _ShowDisabled = value;
        }

    }
}
