/*
 * A ConfigBase record with no members of its own.
 */
using App.Contracts3;

namespace Models5;

public class EmptyNode : ConfigBase, IRecord
{
}
