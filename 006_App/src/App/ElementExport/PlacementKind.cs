namespace App.ElementExport
{
    // The kind of a tag set entry (SettingsModels.TagEntry.Placement); no built code calls a member of
    // it yet.
    public class PlacementKind
    {
    }
}
