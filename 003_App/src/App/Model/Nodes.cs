/*
 * Plain data holders for a node tree: each class keeps references in fields behind virtual
 * properties, with no checks, so nulls and shared lists are stored as assigned. Some types also
 * expose a stored value under a second name through an explicit member of a base contract, so code
 * written against that contract reads and replaces the same field.
 */
using System.Collections.Generic;
using App.Core;
using Contouring.Text;
using x929aa2a1886c318a;

namespace App.Model
{
    public class ChildList : NodeBase, IContainer, INode, IValued
    {
        /// <summary>
        /// The setter swaps in the caller's list reference, so later changes to that list show up
        /// here.
        /// </summary>
        public virtual List<INode> Children
        {
            get => children;
            set => children = value;
        }

        private List<INode> children = new List<INode>();
    }


    public class SingleLink : LinkBase, IContainer, INode, IValued
    {
        private INode parent;

        public virtual INode Parent
        {
            get => parent;
            set => parent = value;
        }

        /// <summary>
        /// Goes through the virtual Parent property, so an override of Parent also changes what
        /// Child returns.
        /// </summary>
        INode LinkBase.Child { get => Parent; set => Parent = value; }
    }


    public class EntryList : NodeBase, IContainer, INode, IValued
    {
        public virtual List<INode> Entries
        {
            get => entries;
            set => entries = value;
        }

        private List<INode> entries = new List<INode>();

        /// <summary>
        /// Both names reach one list, so replacing either replaces the other.
        /// </summary>
        List<INode> NodeBase.Children { get => Entries; set => Entries = value; }
    }

    public class Label2 : Element2, IValued
    {
        public virtual string Text
        {
            get => text;
            set => text = value;
        }

        /// <summary>
        /// Starts from a string-table value rather than null.
        /// </summary>
        private string text = StringTable.GetString1();
    }

    public class PropertyBinding : BindingBase, INode, IValued
    {
        private Element2 owner;

        private object value;

        private Trigger target;

        private object source;

        public virtual Element2 Owner
        {
            get => owner;
            set => owner = value;
        }

        /// <summary>
        /// ParentNode and Owner share one field.
        /// </summary>
        Element2 BindingBase.ParentNode { get => Owner; set => Owner = value; }

        public virtual object Value
        {
            get => this.value;
            set => this.value = value;
        }

        public virtual Trigger Target
        {
            get => target;
            set => target = value;
        }

        public virtual object Source
        {
            get => source;
            set => source = value;
        }
    }
}
