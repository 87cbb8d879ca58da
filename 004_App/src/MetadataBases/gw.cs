namespace MetadataBases
{
    /// <summary>Base of the metadata records.</summary>
    public class gw : ModelBase { }
}
