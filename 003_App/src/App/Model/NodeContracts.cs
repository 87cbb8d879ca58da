namespace App.Model
{
    public interface BindingBase : INode, App.Core.IValued
    {
		Element2 ParentNode{get;set;}
    }
}
namespace App.Model
{
    public interface LinkBase : IContainer, INode, App.Core.IValued
    {
        INode Child { get; set; }
    }
}
namespace App.Model
{
    public interface NodeBase : IContainer, INode, App.Core.IValued
    {
        System.Collections.Generic.List<INode> Children { get; set; }
    }
}
