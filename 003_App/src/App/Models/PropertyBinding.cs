using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace App.Models
{
    /// <summary>
    /// Links a property on a target type to a display name and the set of objects it applies to.
    /// </summary>
    public sealed class PropertyBinding : NotifyBase
    {
        private bool selected = false;
        private Type itemType;
        private string name;
        private PropertyInfo propertyInfo;

        /// <summary>
        /// IsDirty
        /// </summary>
        public bool IsDirty
        {
            get { return selected; }
            // The event names IsDirty, so bindings on IsDirty are refreshed by it.
            set { selected = value; OnPropertyChanged("IsDirty"); }
        }
        /// <summary>
        /// TargetType
        /// </summary>
        public Type TargetType
        {
            get { return itemType; }
            set { itemType = value; }
        }
        /// <summary>
        /// DisplayName
        /// </summary>
        public string DisplayName
        {
            get { return name; }
            set { name = value; }
        }
        /// <summary>
        /// TargetProperty
        /// </summary>
        public PropertyInfo TargetProperty
        {
            get { return propertyInfo; }
            set { propertyInfo = value; }
        }

        /// <summary>
        /// A HashSet, so adding the same object twice keeps one entry.
        /// </summary>
        public HashSet<object> Items { get; set; } = new HashSet<object>() { };
    }
}
