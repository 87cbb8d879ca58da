/*
 * Defines a plugin whose icon, id, name, vendor and description come from StringTable and the icon
 * catalog, with priority 2, and whose entries are the registry entries tagged with its own type.
 * Each property override just reads or writes its backing field, and the setters are protected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Strings;
using Documents;

namespace Plugin
{
    public class CachePlugin : PluginModel.PluginBase
    {
        Guid id;
        string name;
        string vendor;
        string description;
        int priority;
        public override System.Drawing.Bitmap Icon
        {
            get => icon;
            protected set
            {
                icon = value;
            }
        }
        public override Guid Id
        {
            get => id;
            protected set
            {
                id = value;
            }
        }
        public override string Name
        {
            get => name;
            protected set
            {
                name = value;
            }
        }
        public override string Vendor
        {
            get => vendor;
            protected set
            {
                vendor = value;
            }
        }
        public override string Description
        {
            get => description;
            protected set
            {
                description = value;
            }
        }
        public override int Priority
        {
            get => priority;
            protected set
            {
                priority = value;
            }
        }
        public CachePlugin()
        {
            icon = MenuIcons.IconCatalog.cqc;
            // new Guid throws FormatException if the table string isn't in a GUID format.
            id = new Guid(StringTable.aVu());
            name = StringTable.aVV();
            vendor = StringTable.aVI();
            description = StringTable.aVv();
            priority = 2;

            // Takes only the registry entries whose ItemType is this plugin type, so the plugin lists
            // just its own commands.
            IEnumerable<MenuEntry> i = App.ActivityReport.Registry.Entries.Where(e => e.ItemType == typeof(CachePlugin));
            // The Where query is deferred, so Registry.Entries is filtered when the sequence is
            // enumerated, not here; the type test is exact, so entries tagged with a subclass type
            // are left out.
            SetEntries( i);
        }
    }
}
