/*
 * Declares ButtonResult, whose ReportOutcome is its fifth member with the value 4, and
 * IFamilyInfo, which holds a family and a type name.
 */
using Core;

namespace Families
{
    public enum ButtonResult
    {
        Value0, Value1, Value2, Value3, ReportOutcome,
    }

    public interface IFamilyInfo : ControlModel, IDescribable
    {
        string FamilyName { get; set; }

        string TypeName { get; set; }
    }
}
