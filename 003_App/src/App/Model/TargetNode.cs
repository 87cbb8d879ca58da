/*
 * Binding nodes each wrap one Element2. TargetNode wraps a target, WeightedNode a source with a
 * double weight and an interval mode, and ActionNode a handler with parameters and a QueryConfig
 * callback. Each one maps the BindingBase.ParentNode interface member onto its own element
 * property.
 */
using System.Collections.Generic;
using Numerics3;

namespace App.Model
{
    public class TargetNode : BindingBase, INode, IValued
    {
        public virtual Element2 Target
        {
            get => _target;
            set => _target = value;
        }
        private Element2 _target;

        /// <summary>
        /// Explicit implementation, so BindingBase is an interface; reading or writing ParentNode
        /// through it goes through Target, and both views share one field.
        /// </summary>
        Element2 BindingBase.ParentNode { get => Target; set => Target = value; }
    }

    public class WeightedNode : BindingBase, INode, IValued
    {
        public virtual Element2 Source
        {
            get => _source;
            set => _source = value;
        }
        private Element2 _source;

        /// <summary>
        /// ParentNode routes to Source, so setting either one changes the other.
        /// </summary>
        Element2 BindingBase.ParentNode { get => Source; set => Source = value; }

        public virtual double Weight
        {
            get => _weight;
            set => _weight = value;
        }
        private double _weight;

        public virtual global::Analytics.Interval Mode
        {
            get => _mode;
            set => _mode = value;
        }
        /// <summary>
        /// Starts at the default value of Analytics.Interval until assigned.
        /// </summary>
        private global::Analytics.Interval _mode;
    }

    public class ActionNode : BindingBase, INode, IValued
    {
        public virtual Element2
            Handler
        {
            get => _handler;
            set => _handler = value;
        }
        private Element2 _handler;

        Element2 BindingBase.ParentNode { get => Handler; set => Handler = value; }

        public virtual List<object>
            Parameters
        {
            get => _parameters;
            set => _parameters = value;
        }
        /// <summary>
        /// Unlike ObjectList.Items, this starts null, so a list must be assigned before parameters
        /// are added.
        /// </summary>
        private List<object>
            _parameters;

        public virtual App.Core.QueryConfig
            Callback
        {
            get => _callback;
            set => _callback = value;
        }
        private App.Core.QueryConfig _callback;
    }

    /// <summary>
    /// An INode that carries no data at all.
    /// </summary>
    public class EmptyNode : INode, IValued
    {
    }

	public class ValueNode : INode, IValued
    {
		public virtual object 
            Value
		{
			get => _value;
			set => _value = value; 
		}
		private object _value; 
	}
}
