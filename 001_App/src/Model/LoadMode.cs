namespace Model
{
    /// <summary>Which elements a run loads.</summary>
    public enum LoadMode { PA = 0, Segments, Selected, SelectedAll }
}
