namespace MetadataBases
{
    /// <summary>Base of the metadata records.</summary>
    public class MetadataRecordBase : ModelBase { }
}
