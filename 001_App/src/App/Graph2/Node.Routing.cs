namespace App.Graph2
{
    public partial class Node
    {
        /// <summary>
        /// The node's weight as SectionExtensions.BuildGraph(EntryList, double) reads it: a sample's
        /// upper bound is its value times the anchor's factor, as the Series-to-Graph3 cast scales
        /// it by the anchor's Weight (the node's only number).
        /// </summary>
        public double Factor => Weight;
    }
}
