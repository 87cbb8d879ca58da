namespace App.Graph2
{
    /// <summary>
    /// Written from its caller, Geometry4 HasSingleEntry (r21dyn): a unit node has a single entry
    /// when exactly one of its links passes; guess: a link passes when it is set (the caller leaves
    /// out the links that fail, so true here means the link is usable, unlike the reporting
    /// Validate overloads of DynamicBindingHelpers).
    /// </summary>
    public static class Element2Extensions
    {
        public static bool Validate(this Element2 link) => link != null;
    }
}
