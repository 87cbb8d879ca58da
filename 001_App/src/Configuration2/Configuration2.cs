/*
 * Declares settable configuration contracts: a toggle linking AppSettings to PageLimits, two
 * holders that pair Element2 items, flat or grouped, with an OptionsBase owner, and a measurable
 * shape with size, segments and three view-state flags.
 */
using System.Collections.Generic;

namespace Configuration2
{
    public interface IToggleable
    {
        bool IsEnabled
        {
            get;
            set;
        }

        AppSettings Source
        {
            get;
            set;
        }

        PageLimits Target
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Groups is a list of lists, and the interface guards neither level against null or empty
    /// entries.
    /// </summary>
    public interface IGroupedCollection<TElement, TOwner> where TElement : Diagram.Model.Element2 where TOwner : OptionsBase
    {
        List<List<TElement>> Groups
        {
            get;
            set;
        }

        TOwner Owner
        {
            get;
            set;
        }
    }

    public interface ICollectionHolder<TElement, TOwner> where TElement : Diagram.Model.Element2 where TOwner : OptionsBase
    {
        List<TElement> Items
        {
            get;
            set;
        }

        TOwner Owner
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Width, Height and Depth are independent doubles with no range stated.
    /// </summary>
    public interface IMeasurable
    {
        double Width
        {
            get;
            set;
        }

        double Height
        {
            get;
            set;
        }

        double Depth
        {
            get;
            set;
        }

        List<Diagram.Model.Reading> Segments
        {
            get;
            set;
        }

        bool IsVisible
        {
            get;
            set;
        }

        bool IsLocked
        {
            get;
            set;
        }

        bool IsSelected
        {
            get;
            set;
        }
    }
}
