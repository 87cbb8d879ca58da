/*
 * Declares an abstract base attribute for properties and two concrete markers derived from it.
 * Each can appear at most once per property and is declared as inherited by overriding properties.
 */
using System;
using App.Core;

namespace Annotations5
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public abstract class PropertyMarkerAttribute : Attribute, IValued
    {
        /// <summary>
        /// The constructor is protected, so the base can be created only through a derived marker
        /// such as Required or Computed.
        /// </summary>
        protected PropertyMarkerAttribute() {}
    }
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class RequiredAttribute : PropertyMarkerAttribute
    {
        public RequiredAttribute() : base() {}
    }
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class ComputedAttribute : PropertyMarkerAttribute
    {
        public ComputedAttribute() : base() {}
    }
}
