using System.Collections.Generic;
using System.Linq;

namespace ScheduleModel
{
    /// <summary>The settings side of a tag type item.</summary>
    public partial class TagGroupItem
    {
        private string name;
        private bool showEndpoint;
        private long tagTypeId = -1;
        private readonly ItemAttachments attachments = new ItemAttachments();

        public void SetName(string value) => name = value;

        public string GetName() => name;

        public void SetShowEndpoint(bool value) => showEndpoint = value;

        public void SetTagTypeId(long value) => tagTypeId = value;

        public long GetTagTypeId() => tagTypeId;

        public ItemAttachments GetAttachments() => attachments;

        /// <summary>The first attached object of the type (any name).</summary>
        public T FindChild<T>(string childName) where T : class => attachments.OfType<T>().FirstOrDefault();
    }

    /// <summary>The objects attached to a tag type item; one of each type.</summary>
    public class ItemAttachments : List<object>
    {
        public void AddOrReplace(object item)
        {
            RemoveAll(x => x.GetType() == item.GetType());
            Add(item);
        }
    }
}

namespace TagData
{
    /// <summary>
    /// The tag type id attached to a tag type item, as the settings code creates it: the
    /// <see cref="ScheduleModel.TypeIdHolder"/> with the descriptive values it is built with.
    /// </summary>
    public class TypeIdHolder : ScheduleModel.TypeIdHolder
    {
        public TypeIdHolder(string name, long typeId, string familyName, string typeName, string label, int index, string group, int row, int column, string note)
            : base(typeId)
        {
        }

    }
}
