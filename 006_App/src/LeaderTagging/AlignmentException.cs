/*
 * An exception that carries only a message, handed to the base Exception.
 */
using System;

namespace LeaderTagging
{
    internal class AlignmentException : Exception
    {
        public AlignmentException(
            string message)
            : base(message)
        { }
    }
}
