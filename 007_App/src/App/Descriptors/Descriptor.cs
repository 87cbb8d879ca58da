/*
 * Abstract base for the descriptor types: each subclass must supply Label and may override the
 * seven integer settings, which otherwise read as zero because their auto-properties have no
 * initializer.
 */
using ModelBases;
using System;

namespace App.Descriptors
{
    public abstract class Descriptor : RecordBase, IBounded, IEntity
    {
        public abstract string Label { get; }
        public virtual int Minimum { get; }
        public virtual int Factor { get; }
        public virtual int Offset { get; }
        public virtual int Weight { get; }
        public virtual int Span { get; }
        public virtual int Order { get; }
        public virtual int Rank { get; }
    }
}
