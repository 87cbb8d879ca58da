/*
 * Per-document display settings; new instances start visible, enabled and unlocked, with a
 * string-table text as title.
 */
using Catalog;
using App.Contracts3;
namespace Catalog;
public class DocumentOptions
{
    public virtual string Title { get; set; } = Resources.StringTable.Text010();
    public virtual bool IsVisible { get; set; } = true;
    public virtual bool IsEnabled { get; set; } = true;
    public virtual bool IsLocked { get; set; } = false;
}
