namespace SettingsModels
{
    // The position of a tag set entry (TagEntry.Position); no built code calls a member of it yet.
    public class CoordinatePoint
    {
    }
}
