using System;
using System.Collections.Generic;
using System.Linq;
using App.Models;

namespace App.ViewModels
{
    /// <summary>
    /// The tree behind a SearchBox field of a generated dialog: the nodes, the search text that
    /// filters them, and the commands the box's keys give (check all, toggle the marked items).
    /// </summary>
    public class MainViewModel : ViewModelBase
    {
        private string searchText = string.Empty;

        public MainViewModel(List<TreeNode> nodes)
        {
            Items = nodes ?? new List<TreeNode>();
        }

        /// <summary>The top-level nodes.</summary>
        public List<TreeNode> Items { get; }

        public string SearchText
        {
            get => searchText;
            set => SetProperty(ref searchText, value ?? string.Empty);
        }

        /// <summary>Every node of the tree, parents before their children.</summary>
        public List<TreeNode> dimItems => Items.SelectMany(Flatten).ToList();

        private static IEnumerable<TreeNode> Flatten(TreeNode node) => new[] { node }.Concat(node.Children.SelectMany(Flatten));

        /// <summary>
        /// Shows the nodes whose label holds the search text, with their ancestors; an empty text
        /// shows every node.
        /// </summary>
        public void findItem()
        {
            foreach (TreeNode node in Items) Filter(node);
        }

        private bool Filter(TreeNode node)
        {
            bool childShown = false;
            foreach (TreeNode child in node.Children) childShown |= Filter(child);
            bool shown = childShown || string.IsNullOrWhiteSpace(SearchText)
                || (node.Label ?? string.Empty).IndexOf(SearchText.Trim(), StringComparison.OrdinalIgnoreCase) >= 0;
            node.IsVisible = shown;
            if (childShown && !string.IsNullOrWhiteSpace(SearchText)) node.IsExpanded = true;
            return shown;
        }

        /// <summary>Checks every node, or unchecks them all when all are checked.</summary>
        public void tgCheckboxesValue()
        {
            List<TreeNode> all = dimItems;
            bool check = !all.All(node => node.IsChecked == true);
            all.ForEach(node => node.IsChecked = check);
        }

        /// <summary>Toggles the check of the nodes marked in the tree.</summary>
        public void tgItemSelect()
        {
            foreach (TreeNode node in dimItems.Where(node => node.IsLoading))
                node.IsChecked = node.IsChecked != true;
        }
    }
}
