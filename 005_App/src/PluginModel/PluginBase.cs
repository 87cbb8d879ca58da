// The base of a plug-in descriptor (Plugin/CachePlugin.cs): icon, id, name, vendor, description,
// priority and the menu entries it lists; the first use refreshes the plug-in registry (its twins:
// 003 Ui.Binding.ComponentBase, 001 NodeBase).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Documents;

namespace PluginModel
{
    public abstract class PluginBase
    {
        /// <summary>
        /// Runs once, before the first plug-in is created: the registry reads its cache, builds the
        /// menu entries the plug-ins list and runs the configured plug-in methods (as 003's
        /// ComponentBase does with PluginManager.Refresh).
        /// </summary>
        static PluginBase() => App.ActivityReport.Registry.Refresh();

        protected Bitmap icon;

        public abstract Bitmap Icon { get; protected set; }

        public abstract Guid Id { get; protected set; }

        public abstract string Name { get; protected set; }

        public abstract string Vendor { get; protected set; }

        public abstract string Description { get; protected set; }

        public abstract int Priority { get; protected set; }

        /// <summary>The menu entries of this plug-in.</summary>
        public List<MenuEntry> Entries { get; private set; } = new List<MenuEntry>();

        protected void SetEntries(IEnumerable<MenuEntry> entries) => Entries = entries?.ToList() ?? new List<MenuEntry>();
    }
}
