/*
 * Named owner contracts built on IOwnerName: one holds a single filter, one holds three, and one
 * holds a start and end pair. Each also declares IDescribable, which IOwnerName already includes.
 */
namespace App.Owners
{
    public interface IOwnerSingle : IOwnerName, Core.IDescribable
    {
        App.Lookups.FilterCriteria Owner
        {
            get;
            set;
        }
    }

    public interface IOwnerMulti : IOwnerName, Core.IDescribable
    {
        App.Lookups.FilterCriteria Primary
        {
            get;
            set;
        }
        App.Lookups.FilterCriteria Secondary
        {
            get;
            set;
        }
        App.Lookups.FilterCriteria Tertiary
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Start and End share the FilterCriteria type, and nothing here orders them.
    /// </summary>
    public interface IOwnerPair : IOwnerName, Core.IDescribable
    {
        App.Lookups.FilterCriteria Start
        {
            get;
            set;
        }
        App.Lookups.FilterCriteria End
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Base contract for the three owner contracts, with Name and Alias as settable strings.
    /// </summary>
    public interface IOwnerName : Core.IDescribable
    {
        string Name
        {
            get;
            set;
        }
        string Alias
        {
            get;
            set;
        }
    }
}
