namespace App.ElementExport
{
    /// <summary>
    /// The kind of a tag set entry (SettingsModels.TagEntry.Placement), written from its callers: the
    /// parameter the entry sets and the role of its text (a selection set or filter name).
    /// </summary>
    public class PlacementKind
    {
        public Fentetor.Data.EnumParameter Parameter { get; set; }

        public Fentetor.Data.ParameterRole Role { get; set; }
    }
}
