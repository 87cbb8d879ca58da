/*
 * ConfigNode is an auditable, mutable configuration tree node. It has a title, label, description,
 * owner, UTC timestamp and child list. Since it implements IAuditable itself, Children can hold
 * further ConfigNode instances.
 */
using System;
using System.Collections.Generic;
using Contouring.Text;
using Numerics3;
using xd53fd93f41e4aeae;

namespace App.Models3
{
    public class ConfigNode : IAuditable, IValued
    {
        public virtual string Title
        {
            get => _title;
            set => _title = value; 
        }
        private string _title = StringTable.GetString1(); 

        public virtual IConfigOwner Owner
        {
            get => _owner;
            set => _owner = value;
        }
        /// <summary>
        /// Explicitly null, so a new node has no owner until one is assigned.
        /// </summary>
        private IConfigOwner _owner = null; 

		public virtual List<IAuditable> Children
        {
            get => _children;
            set => _children = value; 
        }
        /// <summary>
        /// Starts empty rather than null, so children can be added at once.
        /// </summary>
        private List<IAuditable> _children = new List<IAuditable>(); 

		public virtual string Label
        {
            get => _label;
            set => _label = value; 
        }
        private string _label = StringTable.GetString1(); 

        public virtual DateTime Timestamp
        {
            get => _timestamp;
            set => _timestamp = value; 
        }
        /// <summary>
        /// Set to the UTC clock when the node is built; the setter accepts a DateTime of any kind.
        /// </summary>
        private DateTime _timestamp = DateTime.UtcNow; 

		public virtual string Description
        {
            get => _description;
            set => _description = value; 
        }
        private string _description = StringTable.GetString1(); 
    }
}
