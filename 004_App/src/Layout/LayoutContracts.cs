namespace Layout
{
    public interface IPlaceable { }

    public interface IShipped { }

    public class AnchorPoint : ModelBase, IIdentified { }

    public class OriginPoint : ModelBase, IIdentified { }
}
