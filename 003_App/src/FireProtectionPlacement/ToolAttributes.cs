// The fire tools' command attributes (FirePlacementTools.cs) are the command attributes that the
// start's command discovery reads (Annotations5, part 001), under the names the tools use: caption,
// icon, button label and panel, element pick, no wrapping transaction, help link, disciplines.
global using ToolNameAttribute = Annotations5.NameAttribute;
global using ToolIconAttribute = Annotations5.LabelAttribute2;
global using ButtonLabelAttribute = Annotations5.LabelAttribute;
global using ElementInputAttribute = Annotations5.ElementGroupAttribute;
global using ToolCommandAttribute = Annotations5.MarkerAttribute;
global using HelpUrlAttribute = Annotations5.GroupAttribute;
using System.Linq;
using Annotations5;
using Model.Options;

namespace Messaging
{
    /// <summary>The discipline a tool is listed under in the command browser (dampers with ducts, collars with pipes).</summary>
    public enum MessagePart
    {
        FireDamper = Layer.FloorPlan,
        FireCollar = Layer.ThreeD,
    }

    /// <summary>The disciplines of a tool, read by the command browser as <see cref="DisciplineAttribute"/>.</summary>
    public class MessagePartsAttribute : DisciplineAttribute
    {
        public MessagePartsAttribute(params MessagePart[] parts) : base(parts.Select(part => (Layer)part).ToArray()) { }
    }
}
