/*
 * ValueHolder is an internal mutable box exposing one untyped object Payload.
 */
using Numerics3;

namespace App.Holders
{
    internal class ValueHolder : IModelType, AttributeInfo, IValued
    {
        public virtual object Payload
        {
            get => _payload;
            set => _payload = value;
        }
        private object _payload;
    }
}
