namespace x49477a8d420d3da1
{
    /// <summary>MEP tagging settings of a category whose tag value is also written into a parameter.</summary>
    public class MepTagSettings : Annotations2.ExportFilter
    {
        /// <summary>The parameter of the tagged elements that receives the tag value.</summary>
        public virtual string ParameterName { get; set; }
    }

    /// <summary>Structure tagging settings of a category.</summary>
    public class StructureTagSettings : Annotations2.ExportFilter { }
}
