namespace x49477a8d420d3da1
{
    /// <summary>MEP tagging settings of a category whose tag value is also written into a parameter.</summary>
    public class xcdd244d1f2a7e250 : Annotations2.ExportFilter
    {
        /// <summary>The parameter of the tagged elements that receives the tag value.</summary>
        public virtual string ParameterName { get; set; }
    }

    /// <summary>Structure tagging settings of a category.</summary>
    public class x31a445caa30ae2ce : Annotations2.ExportFilter { }
}
