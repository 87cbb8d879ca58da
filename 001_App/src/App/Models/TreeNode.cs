using Resources;
using System.Collections.Generic;
using System.Diagnostics;

namespace App.Models
{
    /// <summary>
    /// Описатель элемента управления типом
    /// </summary>
    public class TreeNode : ObservableBase
    {
        /// <summary>
        /// Nullable so a parent can show the indeterminate state when only some children are
        /// checked; it starts false, not null.
        /// </summary>
        private bool? isChecked = false;

        private bool isExpanded = false;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string label = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private object data = null;

        /// <summary>
        /// Parent and Children are not kept in step here; whoever adds a child must set its Parent
        /// too.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private TreeNode parent = null;

        /// <summary>
        /// Starts as an empty list so leaves need no null check; the list raises no change events,
        /// so added children do not refresh a bound tree by themselves.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<TreeNode> children = new List<TreeNode>();

        /// <summary>
        /// Название типа (отображается в GUI)
        /// </summary>
        public string Label { get => label; set => label = value; }

        /// <summary>
        /// Типоразмер, соотв. указанному названию
        /// </summary>
        public object Data { get => data; set => data = value; }

        /// <summary>
        /// Родительский тип
        /// </summary>
        public TreeNode Parent { get => parent; set => parent = value; }

        /// <summary>
        /// Множество вариантов подтипов типа
        /// </summary>
        public List<TreeNode> Children { get => children; set => children = value; }

        /// <summary>
        /// Выбранность radio-элемента, соотв. типу
        /// </summary>
        public bool? IsChecked
        {
            get => isChecked;
            set => SetProperty(ref isChecked, value, StringTable.GetCachedText692());
        }

        public bool IsExpanded
        {
            get => isExpanded;
            set => SetProperty(ref isExpanded, value, StringTable.IsExpandedName());
        }
    }
}
