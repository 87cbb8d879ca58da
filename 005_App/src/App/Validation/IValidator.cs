/*
 * Contract with a single parameterless Validate method that returns a bool.
 */
namespace App.Validation
{
    public interface IValidator
    {
        bool Validate();
    }
}
