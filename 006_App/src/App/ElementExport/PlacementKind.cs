namespace App.ElementExport
{
    /// <summary>
    /// The property a tag set entry filters on (SettingsModels.TagEntry.Placement; written from its
    /// callers): its name and which kind of property it is (the host category, a parameter role, a
    /// yes/no option or a text value), with the role of its text (a selection set or filter name).
    /// The kinds are read under a second name each.
    /// </summary>
    public class PlacementKind
    {
        public string Name { get; set; }

        public Fentetor.Data.ParameterRole Role { get; set; }

        public Fentetor.Data.FactoryParameter MyParameter { get; set; }

        public Fentetor.Data.EnumParameter MyEnum { get; set; }

        public Fentetor.Data.TextParameter TextParameter { get; set; }

        /// <summary>The yes/no option the entry sets, as the tagging run reads it.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public Fentetor.Data.EnumParameter Parameter { get => MyEnum; set => MyEnum = value; }

        [Newtonsoft.Json.JsonIgnore]
        public Fentetor.Data.ParameterRole ParameterRole => Role;

        [Newtonsoft.Json.JsonIgnore]
        public Fentetor.Data.FactoryParameter FactoryParameter => MyParameter;

        [Newtonsoft.Json.JsonIgnore]
        public Fentetor.Data.EnumParameter EnumParameter => MyEnum;

        [Newtonsoft.Json.JsonIgnore]
        public Fentetor.Data.EnumParameter EnumKey => MyEnum;

        [Newtonsoft.Json.JsonIgnore]
        public Fentetor.Data.TextParameter TextKey => TextParameter;
    }
}
