/*
 * Gives the toolbar command its fixed identity and binds it to the plugin descriptors registered
 * for its own type. The constructor fills icon, id, name, category and description from resources
 * and the string table. It then filters PluginManager.Descriptors to entries whose ElementType is
 * ToolbarCommand and passes that sequence to BindSource.
 */
using System;
using System.Drawing;
using System.Linq;
using App.Dependencies;
using Ui.Binding;
using Contouring.Text;

namespace MenuPlugins
{
    public partial class ToolbarCommand : ComponentBase
    {
        private Guid id;
        private string name;
        private string category;
        private string description;

        public override Bitmap Icon { get => icon; protected set => icon = value; }
        public override Guid Id { get => id; protected set => id = value; }
        public override string Name { get => name; protected set => name = value; }
        public override string Category { get => category; protected set => category = value; }
        public override string Description { get => description; protected set => description = value; }


        public ToolbarCommand()
        {
          
            icon = Resources2.Icons.cRo;
            // The Guid constructor throws FormatException if the table text is not a valid Guid,
            // which fails construction.
            id = new Guid(StringTable.aVN());
            name = StringTable.aAh();
            category = StringTable.uE();
            description = StringTable.aVn();
            static bool MatchesType(App.Models2.IconStyle style) => style.ElementType == typeof(ToolbarCommand);
            // Where is deferred, so the type filter runs each time the bound sequence is
            // enumerated.
            var matches = PluginManager.Descriptors.Where(MatchesType);
            BindSource(matches);
        }
    }
 
}
