using Autodesk.Revit.DB;

namespace ElementModel
{
    /// <summary>
    /// The key of an element of a tagging run: its id value and the id
    /// value of the link instance it comes through (-1 for an element of the model itself). Two keys
    /// of the same element are equal.
    /// </summary>
    public partial class ElementKey
    {
        private readonly long value = -1L;
        private readonly long linkValue = -1L;

        public ElementKey()
        {
        }

        public ElementKey(long value, long linkValue = -1L)
        {
            this.value = value;
            this.linkValue = linkValue;
        }

        public long GetValue() => value;

        /// <summary>The same two values under the names the element lookup reads them by.</summary>
        public long GetElementIdValue() => value;

        public long GetLinkIdValue() => linkValue;

        public override bool Equals(object obj) => obj is ElementKey other && other.value == value && other.linkValue == linkValue;

        public override int GetHashCode() => value.GetHashCode() * 31 + linkValue.GetHashCode();
    }
}
