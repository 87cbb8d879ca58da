/*
 * Entity holding an untyped list of objects behind a virtual property.
 */
namespace Configuration4
{
    public class ObjectCollection : App.Contracts3.EntityBase
    {
        public virtual System.Collections.Generic.List<object> Objects
        {
            get
            {
                return this.objects;
            }
            set
            {
                this.objects = value;
            }
        }

        /// <summary>
        /// The list starts empty, so Objects is non-null until a caller assigns null.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Collections.Generic.List<object> objects = new System.Collections.Generic.List<object>();
    }
}
