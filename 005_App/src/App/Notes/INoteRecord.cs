/*
 * Describable note contract: title, author and body strings, an anchor of type
 * Levels.ReportSettings, and a priority of type App.Views.ViewScale.
 */
namespace App.Notes
{
    public interface INoteRecord : Core.IProperties, Core.IDescribable
    {
        string Title
        {
            get;
            set;
        }
        global::Levels.ReportSettings Anchor
        {
            get;
            set;
        }
        string Author
        {
            get;
            set;
        }
        string Body
        {
            get;
            set;
        }
        /// <summary>
        /// Priority uses the three-member ViewScale enum, so an unset value reads as Value0.
        /// </summary>
        App.Views.ViewScale Priority
        {
            get;
            set;
        }
    }
}
