/*
 * Defines three kinds; Standard comes first, so it is the zero value and the default.
 */
namespace Tokens.Model
{
    public enum ValueKind { Standard, Alternate, Extended }
}
