namespace App.Settings
{
    public abstract partial class SettingsBase
    {
        // The names the tag partitioning (RebarGeometry .5 PartitionByCategory, CollectGroups) reads
        // off a section: its target (Source.Category = Target.Category, as GetExtractionCategories
        // reads it) and its options' rendering (as the other members of .5 read it through
        // GetSourceKey).
        public virtual SectionTarget Source { get => Target; set => Target = value; }

        public virtual global::Configuration2.RenderOptions Rendering => App.RebarGeometry.ElementExtensions.GetSourceKey(this).Rendering;
    }
}
