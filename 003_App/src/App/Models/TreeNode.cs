/*
 * A tree node with a name, a payload value, a parent link and a child list. Only IsChecked and
 * IsExpanded raise change notifications.
 */
using System.Collections.Generic;
using Contouring.Text;

namespace App.Models
{
    public class TreeNode : ViewModelBase
    {
        private string eleCat = null;
        private object param = null;
        private TreeNode parent = null;
        private List<TreeNode> listYH = new List<TreeNode>();
        /// <summary>
        /// Nullable, so null can stand for a third state beside true and false; it starts as false.
        /// </summary>
        private bool? wallOrScreen = false;
        private bool marryOrDivorce = false;
        public string Name { get { return eleCat; } set { eleCat = value; } }
        public bool? IsChecked
        { 
            get { return wallOrScreen; } 
            set { SetProperty(ref wallOrScreen, value, StringTable.Text640()); }
        }
        public object Value { get { return param; } set { param = value; } }
        public TreeNode Parent {  get { return parent; } set { parent = value; } }
        /// <summary>
        /// Setting Children or adding to it does not set each child's Parent.
        /// </summary>
        public List<TreeNode> Children {  get { return listYH; } set { listYH = value; } }
        public bool IsExpanded { get { return marryOrDivorce; } set { SetProperty(ref marryOrDivorce, value); } }
    }
}
