/*
 * Stores an on/off flag with a label, named through INameSource by Description and Label.
 */
using MongoDB.Bson;

namespace Models2
{
    public class NamedFlag : App.Contracts3.EntityBase, INameSource, BaseField, App.Contracts3.IRecord
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool isEnabled;

        /// <summary>
        /// Has no initializer, so Label and the interface's SecondaryName return null until set,
        /// and IsEnabled starts false.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string label;

        public virtual bool IsEnabled
        {
            get => isEnabled;
            set => isEnabled = value;
        }

        public virtual string Label
        {
            get => label;
            set => label = value;
        }

        // INameSource's members stand here under other names.
        string INameSource.PrimaryName { get => Description; set => Description = value; }
        string INameSource.SecondaryName { get => Label; set => Label = value; }
    }
}
