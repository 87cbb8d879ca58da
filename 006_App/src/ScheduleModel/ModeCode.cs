namespace ScheduleModel
{
    /// <summary>
    /// The engine's code of a tag target kind (TagExtensions4.ToPlacementKind maps it to the settings'
    /// ViewMode). The callers name only these three; their order is not in the source.
    /// </summary>
    public enum ModeCode
    {
        Small,
        Medium,
        Wide
    }
}
