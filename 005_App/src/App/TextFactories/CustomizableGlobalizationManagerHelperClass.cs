/*
 * Links a provider factory to the node it creates: CreateNode2 returns a ConfigProviderNode
 * holding that factory, and the node's explicit IConfigProvider.GetConfiguration returns a new
 * ResourceCultureScope over the node on each call.
 */
using App.Cultures;
using App.TextFactories;
using Composition;
using Configuration;
using Nodes;
using ProviderFactories;
using TextHelpers;

namespace App.TextFactories
{
    internal class ConfigProviderFactory : NodeFactoryBase, IProviderFactory { protected override INode CreateNode2(INodeFactory factory) { return new App.TextProviders.ConfigProviderNode(this); } }
}

namespace App.TextProviders
{
    internal class ConfigProviderNode : ChildNodeBase, IConfigProvider { public ConfigProviderNode(ConfigProviderFactory factory) : base(factory) { }
        
        ICultureScope IConfigProvider.GetConfiguration() { return new ResourceCultureScope(this); }
    }
}
