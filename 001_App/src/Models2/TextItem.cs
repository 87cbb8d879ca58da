/*
 * Stores a title and a subtitle. Title and the inherited Description act as the INameSource names,
 * and BasicEntry and TextArrayItem inherit this mapping.
 */
using MongoDB.Bson;

namespace Models2
{
    public class TextItem : App.Contracts3.EntityBase, INameSource, BaseField, App.Contracts3.IRecord
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string subtitle = null;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string title;

        public virtual string Subtitle
        {
            get => subtitle;
            set => subtitle = value;
        }

        public virtual string Title
        {
            get => title;
            set => title = value;
        }

        // INameSource's members stand here under other names.
        string INameSource.PrimaryName { get => Description; set => Description = value; }
        /// <summary>
        /// Subtitle takes no part in the mapping; both it and Title are null until set.
        /// </summary>
        string INameSource.SecondaryName { get => Title; set => Title = value; }
    }
}
