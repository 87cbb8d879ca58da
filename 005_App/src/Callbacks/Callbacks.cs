/*
 * Declares an index callback delegate and IFileFilter, which tests a path alone or a path together
 * with a Type.
 */
using System;

namespace Callbacks
{
    public delegate void IndexCallback(int index);

    public interface IFileFilter
    {
        bool IsSupported(string path);

        bool IsMatch(string path, Type type);
    }
}
