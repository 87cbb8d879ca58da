using System.Linq;
using Model.Options;

namespace x9195353df3a9f211
{
    /// <summary>The layers (view kinds) a tagging command works in, numbered as <see cref="Layer"/>:
    /// plans and sections for the MEP commands; the structure commands name the model views.</summary>
    public enum Dh
    {
        Oa = Layer.ModelView,
        OB = Layer.FloorPlan,
        OC = Layer.Section,
    }
}

namespace Exporter
{
    /// <summary>The tagging commands' discipline attribute: the start's command discovery reads it as
    /// <see cref="Annotations5.DisciplineAttribute"/>.</summary>
    public class jd : Annotations5.DisciplineAttribute
    {
        public jd(params x9195353df3a9f211.Dh[] disciplines) : base(disciplines.Select(d => (Layer)d).ToArray()) { }
    }
}
