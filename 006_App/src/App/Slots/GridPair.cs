namespace App.Slots
{
    /// <summary>
    /// Two results handed back together. The grid bubble tool reads the parts as its plain grids
    /// and its multi-segment grids: the same values under other names.
    /// </summary>
    public class GridPair<TFirst, TSecond>
    {
        private TFirst first;
        private TSecond second;

        public void SetFirst(TFirst value) => first = value;
        public void SetSecond(TSecond value) => second = value;
        public TFirst GetFirst() => first;
        public TSecond GetSecond() => second;
        public TFirst GetGrids() => first;
        public TSecond GetMultiSegmentGrids() => second;
    }
}
