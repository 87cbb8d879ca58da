/*
 * Declares no members of its own; it only joins Collection with the IDescribable interface.
 */
using Containers;
using Core;
namespace App.Collections3;

    public class Placeholder : Collection, IDescribable
    {
    }
