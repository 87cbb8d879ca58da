/*
 * Adds two label-and-value pairs, with values typed as object, and a string Tag to IValued, all
 * settable.
 */
using App.Core;

namespace Tokens.Model
{
    public interface IValueRecord : IValued
    {
        string PrimaryLabel { get; set; }
        string SecondaryLabel { get; set; }
        object PrimaryValue { get; set; }
        object SecondaryValue { get; set; }
        string Tag { get; set; }
    }
}
