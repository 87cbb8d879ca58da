/*
 * Defines the builder that produces the text service and the exception that service throws.
 * CreateNode passes the builder, together with any builders registered on it, to the node
 * framework's generic Build for TextService.
 */
using System;
using System.Runtime.CompilerServices;
using System.Dynamic;
using System.Resources;
using Composition;
using NodeExtensions;
using Nodes;

namespace App.Text
{
    public class TextServiceBuilder : NodeBase
    {
        public TextServiceBuilder() : base() { }

        public TextServiceBuilder(INode node) : base(node) { }

        public virtual ITextService CreateNode() { return NodeBaseExtensions.Build< TextService >(this); }
    }

    public class TextServiceException : Exception
    {
        public TextServiceException() : base() { }

        public TextServiceException(string message, Exception inner) : base(message, inner) { }

        public TextServiceException(string message) : base(message) { }
    }
}
