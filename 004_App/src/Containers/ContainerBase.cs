namespace Containers
{
    /// <summary>Base of the containers.</summary>
    public class ContainerBase : ModelBase { }
}
