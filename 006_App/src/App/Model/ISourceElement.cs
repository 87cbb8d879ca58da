/*
 * Defines the contract for an object tied to a Revit element by its ElementId, carrying a label,
 * description and tooltip text.
 */
using Autodesk.Revit.DB;

namespace App.Model
{
    public interface ISourceElement
    {
        /// <summary>
        /// Every property has a setter, so each implementer must allow all four to be written.
        /// </summary>
        ElementId SourceElementId
        {
            get;
            set;
        }

        string Label
        {
            get;
            set;
        }

        string Description
        {
            get;
            set;
        }

        string Tooltip
        {
            get;
            set;
        }
    }
}
