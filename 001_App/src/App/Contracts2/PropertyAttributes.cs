using System.Collections.Generic;
using System.Diagnostics;
using App.Contracts3;

namespace App.Contracts2
{
    /// <summary>
    /// Attribute class as a wrapper for any specfic attributes
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public abstract class PropertyMarkerAttribute : System.Attribute, IRecord
    {
    }

    /// <summary>
    /// Attach once on Property to hardcode never add to Dynamic
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class PropertyTagAttribute : PropertyMarkerAttribute
    {
    }

    /// <summary>
    /// Attach once on Property to hardcode not added to Non-Dynamic
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class PropertyFlagAttribute : PropertyMarkerAttribute
    {
    }

    /// <summary>
    /// Dynamic key class that implements background mechanism
    /// </summary>
    public class StringSetValue : IRecord
    {
        #region Private Fields

        /// <summary>
        /// HashSets drop duplicate entries silently.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private HashSet<string> tags = new HashSet<string>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private HashSet<string> names = new HashSet<string>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private HashSet<string> keys = new HashSet<string>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private HashSet<string> aliases = new HashSet<string>();

        /// <summary>
        /// Equal doubles collapse to one entry, so repeated weights are not counted.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private HashSet<double> weights = new HashSet<double>();

        /// <summary>
        /// Starts at zero; nothing here increments it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int version = 0;
        #endregion

        #region Public Properties

        /// <summary>
        /// Stores <see cref="string"/> key types
        /// </summary>

        public virtual HashSet<string> Tags
        {
            get => tags;
            set => tags = value;
        }

        /// <summary>
        /// Stores <see cref="string"/> keys
        /// </summary>

        public virtual HashSet<string> Keys
        {
            get => keys;
            set => keys = value;
        }

        /// <summary>
        /// Stores <see cref="string"/> names
        /// </summary>

        public virtual HashSet<string> Names
        {
            get => names;
            set => names = value;
        }

        /// <summary>
        /// Stores <see cref="string"/> aliases
        /// </summary>

        public virtual HashSet<string> Aliases
        {
            get => aliases;
            set => aliases = value;
        }

        /// <summary>
        /// Stores <see cref="double"/> values
        /// </summary>

        public virtual HashSet<double> Weights
        {
            get => weights;
            set => weights = value;
        }

        public virtual int Version
        {
            get => version;
            set => version = value;
        }
        #endregion

        /// <summary>
        /// Casts string to <see cref="StringSetValue"/>
        /// </summary>
        /// <returns>Null if string not defined - <see cref="StringSetValue"/> with only the string in <see cref="Tags"/> otherwise.</returns>
        public static explicit operator StringSetValue(string a)
        {
            // Both null and the empty string convert to null, not to an empty set.
            if (string.IsNullOrEmpty(a))
            {
                return null;
            }
            return new StringSetValue
            {
                Tags = new HashSet<string> { a }
            };
        }

        /// <summary>
        /// Casts int to <see cref="StringSetValue"/>
        /// </summary>
        /// <returns><see cref="StringSetValue"/> with only the int as string in <see cref="Tags"/>.</returns>
        public static explicit operator StringSetValue(int a)
        {
            // Uses the current culture's ToString, so negative numbers follow that culture's sign
            // format.
            return new StringSetValue
            {
                Tags = new HashSet<string> { a.ToString() }
            };
        }
    }
}
