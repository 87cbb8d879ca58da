namespace App.ElementExport
{
    /// <summary>
    /// The property a tag set entry filters on (SettingsModels.TagEntry.Placement): its
    /// name and which kind of property it is (the host category, a parameter role, a
    /// yes/no option or a text value), with the role of its text (a selection set or filter name).
    /// </summary>
    public class PlacementKind
    {
        public string Name { get; set; }

        public Fentetor.Data.ParameterRole Role { get; set; }

        public Fentetor.Data.FactoryParameter MyParameter { get; set; }

        public Fentetor.Data.EnumParameter MyEnum { get; set; }

        public Fentetor.Data.TextParameter TextParameter { get; set; }
    }
}
