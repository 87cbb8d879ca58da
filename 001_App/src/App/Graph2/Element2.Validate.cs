namespace App.Graph2
{
    /// <summary>
    /// For Geometry4 HasSingleEntry: a unit node has a single entry when exactly one of its links
    /// passes; a link passes when it is set (the caller leaves
    /// out the links that fail, so true here means the link is usable, unlike the reporting
    /// Validate overloads of DynamicBindingHelpers).
    /// </summary>
    public static class Element2Extensions
    {
        public static bool Validate(this Element2 link) => link != null;
    }
}
