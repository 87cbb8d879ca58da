// The base of the scopes a command attribute (App/Options/MetaData.cs) limits a command to
// (categories, category types, disciplines), and a ribbon binding of a command (panel, section,
// value, side).
using App.Levels;

namespace Bindings
{
    public abstract class ScopeBase { }

    public abstract class BindingValueBase { }

    public class BindingBase
    {
        public BindingBase(string panelName, string sectionName, BindingValueBase value, LevelSide side)
        {
            PanelName = panelName;
            SectionName = sectionName;
            Value = value;
            Side = side;
        }

        public virtual string PanelName { get; }

        public virtual string SectionName { get; }

        public virtual BindingValueBase Value { get; }

        public virtual LevelSide Side { get; }
    }
}
