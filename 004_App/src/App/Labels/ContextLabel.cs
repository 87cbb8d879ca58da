/*
 * Holds an optional ContentBlock over SettingBase; it starts null, and the getter returns the
 * field with no fallback.
 */
namespace App.Labels;

using LabelContent;
using SettingBases;
using ModelBases;

public class ContextLabel : SettingBase, IIdentified
{
    public virtual ContentBlock Content
    {
        get => content;
        set => content = value;
    }

    private ContentBlock content = null;

}
