/*
 * Link contracts: a kind enum, a source that pairs a curve with a symbol source, a collection of
 * JP links, an endpoint that wraps a group, and a detail that ties together a primary group, a
 * host attribute source, an ordered chain of endpoints and a kind. Every interface also implements
 * DynamicInputs.IIdentified, and each adds its own mix of record contracts.
 */
using System.Collections.Generic;

namespace App.Links
{
    /// <summary>
    /// Four members, 0 to 3, so a Kind that is never set reads as Value0.
    /// </summary>
    public enum LinkKind
    {
        Value0,
        Value1,
        Value2,
        Value3
    }

    /// <summary>
    /// Sources are cacheable and configurable but not persistable.
    /// </summary>
    public interface ILinkSource : Core.IProperties, Core.IDescribable, DynamicInputs.IIdentified, RecordContracts.iY, RecordContracts.IConfigurable, RecordContracts.ICacheable
    {
        global::Geometry.Curve2 Source
        {
            get;
            set;
        }
        x11b0707443ec56a7.SymbolSource Target
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Collections add only caching, and Links is replaced as a whole through its setter.
    /// </summary>
    public interface ILinkCollection : Core.IProperties, Core.IDescribable, DynamicInputs.IIdentified, RecordContracts.ICacheable
    {
        System.Collections.Generic.List<global::Geometry.JP> Links
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Endpoints are persistable and configurable but, unlike details, not cacheable.
    /// </summary>
    public interface ILinkEndpoint : Core.IProperties, Core.IDescribable, DynamicInputs.IIdentified, RecordContracts.IPersistable, RecordContracts.IConfigurable
    {
        global::Geometry.Group2 Endpoint
        {
            get;
            set;
        }
    }

    /// <summary>
    /// The detail is the only contract here that adds IPersistable, IConfigurable and ICacheable
    /// together.
    /// </summary>
    public interface ILinkDetail : Core.IProperties, Core.IDescribable, DynamicInputs.IIdentified, RecordContracts.IPersistable, RecordContracts.IConfigurable, RecordContracts.ICacheable
    {
        global::Geometry.Group2 Primary
        {
            get;
            set;
        }
        App.Entries.HostAttributeSource Secondary
        {
            get;
            set;
        }
        /// <summary>
        /// Chain is a List, so endpoints keep the order in which they were added.
        /// </summary>
        System.Collections.Generic.List<ILinkEndpoint> Chain
        {
            get;
            set;
        }
        LinkKind Kind
        {
            get;
            set;
        }
    }
}
