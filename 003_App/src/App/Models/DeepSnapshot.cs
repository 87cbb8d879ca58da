/*
 * Keeps at most one deep copy of a wrapped object, made by the inherited Clone. RestoreSnapshot
 * hands that copy and the original to CopyValuesTo, while DiscardSnapshot just drops it.
 */
using App.Features;

namespace App.Models
{
    public class DeepSnapshot<A> : DeepCopier<A>
    {
        private A Original { get; set; }
        private A CloneOfOriginal { get; set; }
        private bool IsClone { get; set; } = false;
        public DeepSnapshot(   A originalObject) { this.Original = originalObject;}
        public void TakeSnapshot()
        {
            // A second call while a snapshot exists keeps the first copy rather than replacing it.
            if (IsClone)
                return;
            this.CloneOfOriginal = Clone(this.Original);
            this.IsClone = true;
        }
        public void DiscardSnapshot() {
            if (!IsClone)
                return;
            this.CloneOfOriginal = default;
            this.IsClone = false;
        }
        public void RestoreSnapshot()
        {
            if (!IsClone)
                return;
            // Original is passed as the target rather than reassigned, and the snapshot is
            // consumed afterwards.
            ValueExtensions.CopyValuesTo(this.CloneOfOriginal, this.Original);
            this.CloneOfOriginal = default;
            this.IsClone = false;
        }
    }
}
