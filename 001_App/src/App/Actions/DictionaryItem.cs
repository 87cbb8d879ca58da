/*
 * Builds a strongly typed Dictionary from parallel key and value lists, choosing the generic type
 * arguments at runtime through reflection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ComputeNodes;

namespace App.Actions
{
    #region link components
    public class DictionaryItem : NodeBase
    {

        public override System.Drawing.Bitmap Icon { get; protected set; }
        public override Guid NodeId { get; protected set; }
        public override string Namespace { get; protected set; }


        public static System.Collections.IDictionary CreateDictionary(List<object> keys, List<object> values, Type keyType = null, Type valueType = null)
        {
            // Only non-empty lists of equal length are built; for example, 3 keys with 2 values
            // fall through to the empty Dictionary<string, object> below.
            if (keys.Count > 0 && values.Count == keys.Count)
            {
                // Types are taken from the first element, so a null first key or value throws. A
                // later element of another type, or a duplicate key, makes Add throw
                // ArgumentException.
                if (keyType == null)
                    keyType = keys.First().GetType();

                if (valueType == null)
                    valueType = values.First().GetType();

                Type dictionaryType = typeof(Dictionary<,>).MakeGenericType(keyType, valueType);
                var dictionary = (System.Collections.IDictionary)Activator.CreateInstance(dictionaryType);

                for (int i = 0; i < keys.Count; i++)
                    dictionary.Add(keys[i], values[i]);
                return dictionary;
            }

            return new System.Collections.Generic.Dictionary<string, object>();

        }


    }
    #endregion

}
