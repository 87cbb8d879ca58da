namespace Configuration2 {
		// Render under the name the tag partitioning callers give it (ElementExtensions.5: HasFilters,
		// IsExcludedType, GetElementsNotExcluded read its segments and entries).
		public abstract partial class OptionsBase {
				public virtual RenderOptions Rendering { get => Render; set => Render = value; }
				// Clustering under the name ClusterElementsByGroup reads its largest distance by
				// (Grouping.MaxDistance), as GroupRebarSets reads it (Clustering.Tolerance).
				public virtual ClusterOptions Grouping { get => Clustering; set => Clustering = value; }
		}
}
