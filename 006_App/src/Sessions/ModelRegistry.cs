/*
 * Holds shared settings for the running add-in in one lazily created instance. The private
 * constructor forces callers through Instance, so every caller sees the same primary settings
 * file, category list, element id selection and name-keyed lookup of settings files. Config and
 * Lookup start as empty objects. Primary and Entries stay null until something assigns them.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace Sessions;

public class ModelRegistry {
    private static ModelRegistry instance;
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private SettingsModels.SettingsFile primary;
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private List<App.ElementExport.CategoryInfo> entries;
    
    public SettingsModels.SettingsFile Primary {
        get => primary;
        set => primary = value;
    }
    
    public List<App.ElementExport.CategoryInfo> Entries {
        get => entries;
        set => entries = value;
    }
    
    
    public SettingsModels.ElementIdSelection Config {
        get => config;
        set => config = value;
    }
    
    public Dictionary<string, SettingsModels.SettingsFile> Lookup {
        get => lookup;
        set => lookup = value;
    }
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private SettingsModels.ElementIdSelection config = new SettingsModels.ElementIdSelection();
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Dictionary<string, SettingsModels.SettingsFile> lookup = new Dictionary<string, SettingsModels.SettingsFile>();
    
    private ModelRegistry() {}
    
    public static ModelRegistry Instance {
        get {
            // The instance is created on first access and then reused for the rest of the process.
            if (instance == null) {
                instance = new ModelRegistry();
            }
            
            return instance;
        }
    }
}
