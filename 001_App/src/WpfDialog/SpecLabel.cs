/*
 * Immutable pairing of a Revit ForgeTypeId spec with a display name, compared by value through
 * Equals and GetHashCode.
 */
using Autodesk.Revit.DB;
using Resources;

namespace WpfDialog
{
    public class SpecLabel
    {
        private readonly ForgeTypeId specId = null;
        private readonly string displayName = Resources.StringTable.Text010();

        public virtual Autodesk.Revit.DB.ForgeTypeId SpecId => specId;

        public virtual string DisplayName => displayName;

        public SpecLabel(Autodesk.Revit.DB.ForgeTypeId specId, string displayName)
        {
            this.specId = specId;
            // A null display name is replaced by the string table default, so DisplayName is
            // non-null for any instance built here.
            this.displayName = displayName ?? Resources.StringTable.Text010();
        }

        public override bool Equals(object obj)
        {
            // SpecIds compare by their ToString text, with two null SpecIds counting as equal;
            // DisplayName uses ordinal string equality.
            return !(obj is SpecLabel other) ? false : (other.SpecId?.ToString() == SpecId?.ToString() && DisplayName == other.DisplayName);
        }

        /// <summary>
        /// A null SpecId contributes zero, matching Equals, which accepts a null SpecId.
        /// </summary>
        public override int GetHashCode() => (SpecId?.TypeId?.GetHashCode() ?? 0) & DisplayName.GetHashCode();
    }
}
