namespace xf182a5332e516631
{
    /// <summary>Base of the metadata records.</summary>
    public class gw : ModelBase { }
}
