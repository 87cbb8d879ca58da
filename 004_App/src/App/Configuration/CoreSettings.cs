/*
 * Holds mutable core settings: two path lists, sets of blocked items and hidden keys, four boolean
 * switches, and a tolerance that overrides CoreSettingsBase. Every collection starts non-null and
 * every switch starts true, but each setter replaces the whole object and accepts null.
 */
namespace App.Configuration;

using System.Collections.Generic;
using App.Resources;
using ModelBases;

public class CoreSettings : CoreSettingsBase
{
    public virtual List<string> IncludedPaths
    {
        get => includedPaths;
        set => includedPaths = value;
    }

    /// <summary>
    /// Starts with a single entry from StringResources.Bfz, while ExcludedPaths starts empty.
    /// </summary>
    private List<string> includedPaths = new List<string>( ){   StringResources.Bfz( )  };

    public virtual List<string> ExcludedPaths
    {
        get => excludedPaths;
        set => excludedPaths = value;
    }

    private List<string> excludedPaths = new List<string>( );

    public virtual HashSet<BlockedItem> BlockedItems
    {
        get => blockedItems;
        set => blockedItems = value;
    }

    /// <summary>
    /// HashSet drops an item equal to one already present, so adding a duplicate BlockedItem
    /// returns false and leaves Count unchanged.
    /// </summary>
    private HashSet<BlockedItem> blockedItems = new HashSet<BlockedItem>( );

    public virtual HashSet<HiddenKey> HiddenKeys
    {
        get => hiddenKeys;
        set => hiddenKeys = value;
    }

    private HashSet<HiddenKey> hiddenKeys = new HashSet<HiddenKey>( );

    public virtual bool AutoSave
    {
        get => autoSave;
        set => autoSave = value;
    }

    private bool autoSave = true;

    public virtual bool AutoLoad
    {
        get => autoLoad;
        set => autoLoad = value;
    }

    private bool autoLoad = true;

    public virtual bool AllowOverwrite
    {
        get => allowOverwrite;
        set => allowOverwrite = value;
    }

    private bool allowOverwrite = true;

    public virtual bool ShowHidden
    {
        get => showHidden;
        set => showHidden = value;
    }

    private bool showHidden = true;

    public override double Tolerance
    {
        get => tolerance;
        set => tolerance = value;
    }

    /// <summary>
    /// Defaults to 1E-06, the same starting value as Epsilon and Precision in ToleranceSettings.
    /// </summary>
    private double tolerance = 1E-06;

}
