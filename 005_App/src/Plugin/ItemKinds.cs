// The kinds of catalogue entries read from the cache (App/ActivityReport/Registry.cs GetItemType).
// The registry only keys menu entries by them (MenuEntry.ItemType); the menu nodes they stand for are
// not in this part.
namespace Plugin
{
    public class FieldItem { }
    public class ModuleItem { }
    public class TemplateItem { }
    public class ResourceItem { }
    public class EventItem { }
    public class ConstantItem { }
    public class PropertyItem { }
    public class InterfaceItem { }
    public class DelegateItem { }
    public class ComponentItem { }
}
