using System.Collections.Generic;

namespace ScheduleModel
{
    /// <summary>
    /// Where a tag sits at its element, and how elements are grouped for tagging (the callers' names;
    /// None is the unset zero value, the others follow in order of first use, which the source does
    /// not give).
    /// </summary>
    public enum CategoryKey
    {
        None = 0,
        Start,
        Above,
        Below,
        End,
        Both,
        BothStart,
        BothEnd,
        Inline,
        Center,
        Multiple,
        Individual,
        Typical,
        Grouped,
        GroupedHorizontal,
        GroupedVertical,
        Clustered
    }

    /// <summary>
    /// A tag type offered for an element: the type item it stands for
    /// and the parameter group that holds the type's id.
    /// </summary>
    public partial class ItemWrapper
    {
        private readonly TagGroupItem source;
        private readonly ParameterGroup definition;

        public ItemWrapper(TagGroupItem source, ParameterGroup definition)
        {
            this.source = source;
            this.definition = definition;
        }

        public TagGroupItem GetSource() => source;

        public object GetDefinition() => definition;
    }

    /// <summary>A tag type item of a setting row: where the tag sits.</summary>
    public partial class TagGroupItem
    {
        private CategoryKey categoryKey;

        public CategoryKey GetCategoryKey() => categoryKey;

        public void SetCategoryKey(CategoryKey value) => categoryKey = value;
    }

    /// <summary>A group of a tag type's parameters.</summary>
    public class ParameterGroup
    {
        private readonly List<object> items = new List<object>();

        public List<object> GetItems() => items;
    }

    /// <summary>The parameter that holds a tag type's id value.</summary>
    public class TypeIdHolder
    {
        private readonly long typeIdValue;

        public TypeIdHolder(long typeIdValue)
        {
            this.typeIdValue = typeIdValue;
        }

        public long GetTypeIdValue() => typeIdValue;
    }
}
