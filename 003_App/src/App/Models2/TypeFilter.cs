/*
 * Holds two lists of Types, InputTypes and OutputTypes, plus a Context object. Both lists start
 * empty, and the getters return them directly, so they can be edited in place.
 */
using System;
using System.Collections.Generic;

namespace App.Models2
{
    public class TypeFilter : App.Core.EntityBase
    {
        private List<Type> _types = new List<Type>();
        private List<Type> _returnTypes = new List<Type>();
        /// <summary>
        /// Context is typed as object but starts as the value StringTable.GetString1 returns. Code
        /// reading it should check its runtime type rather than assume one.
        /// </summary>
        private object fakeObject = Contouring.Text.StringTable.GetString1();

        public List<Type> InputTypes
        {
            get => _types;
            set => _types = value;
        }

        public List<Type> OutputTypes
        {
            get => _returnTypes;
            set => _returnTypes = value;
        }

        public object Context
        {
            get => fakeObject;
            set => fakeObject = value;
        }
    }
}
