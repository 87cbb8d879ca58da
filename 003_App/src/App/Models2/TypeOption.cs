/*
 * Pairs an item Type with an IsActive flag.
 */
using System;

namespace App.Models2
{
    public class TypeOption : App.Core.EntityBase
    {
        private Type _type;

        /// <summary>
        /// IsActive is backed by _shouldThrowInGetValueException and starts true, so a new option
        /// reads as active until it is set false.
        /// </summary>
        private bool _shouldThrowInGetValueException = true;

        public Type ItemType
        {
            get => _type;
            set => _type = value;
        }

        public bool IsActive
        {
            get => _shouldThrowInGetValueException;
            set => _shouldThrowInGetValueException = value;
        }
    }
}
