namespace App.Labels;

using LabelContent;
using x54890d86a5d5e708;
using x6a2cd1f8a574f009;

/// <summary>
/// Label whose content block starts null until assigned.
/// </summary>
public class ContextLabel : SettingBase, IIdentified
{
    public virtual ContentBlock Content
    {
        get => content;
        set => content = value;
    }

    private ContentBlock content = null;

}
