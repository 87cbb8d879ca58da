/*
 * Holds per-category display choices: a reference kind, foreground and background patterns, and
 * four visibility flags.
 */
using ReferenceKinds;
using Catalog;

namespace RoomData
{
    public class CategoryOptions : ModelBases.IIdentified
    {
        /// <summary>
        /// Only Kind has an initializer. The constructor sets nothing, so both patterns start null
        /// and all four flags start false.
        /// </summary>
        public virtual ReferenceKind Kind { get; set; } = ReferenceKind.Default;

        public virtual FieldDetail ForegroundPattern { get; set; }

        public virtual FieldDetail BackgroundPattern { get; set; }

        public virtual bool ShowSurfaces { get; set; }

        public virtual bool ShowCutLines { get; set; }

        public virtual bool ShowHidden { get; set; }

        public virtual bool ShowAnnotations { get; set; }

        public CategoryOptions()
        {
        }
    }
}
