// Interfaces of part 003's own models that the first commit uses and declares nowhere; written
// from their callers, which implement them as markers and use them as generic constraints.
namespace App.Core
{
    /// <summary>A model whose values are read and written through its properties (saved, compared, listed).</summary>
    public interface IValued { }

    /// <summary>A model that can be created empty and filled again (rows read back from a store).</summary>
    public interface IResettable { }

    /// <summary>A model that carries an amount or a collection of values.</summary>
    public interface IAmount { }
}
