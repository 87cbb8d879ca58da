using System.Collections.Generic;

namespace App.Links
{
    public enum LinkKind
    {
        Value0,
        Value1,
        Value2,
        Value3
    }

    public interface ILinkSource : Core.IProperties, Core.IDescribable, x4601eddca92b1660.IIdentified, xf21e3c166a23d2d0.iY, xf21e3c166a23d2d0.IConfigurable, xf21e3c166a23d2d0.ICacheable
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

    public interface ILinkCollection : Core.IProperties, Core.IDescribable, x4601eddca92b1660.IIdentified, xf21e3c166a23d2d0.ICacheable
    {
        System.Collections.Generic.List<global::Geometry.JP> Links
        {
            get;
            set;
        }
    }

    public interface ILinkEndpoint : Core.IProperties, Core.IDescribable, x4601eddca92b1660.IIdentified, xf21e3c166a23d2d0.IPersistable, xf21e3c166a23d2d0.IConfigurable
    {
        global::Geometry.Group2 Endpoint
        {
            get;
            set;
        }
    }

    public interface ILinkDetail : Core.IProperties, Core.IDescribable, x4601eddca92b1660.IIdentified, xf21e3c166a23d2d0.IPersistable, xf21e3c166a23d2d0.IConfigurable, xf21e3c166a23d2d0.ICacheable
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
