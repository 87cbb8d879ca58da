/*
 * Compares values by a string key that Diagnostics.Cloner.ComputeHash builds from a record,
 * KeyComparer and IgnoreCase, so two records are equal when their keys match. Values that are not
 * App.Contracts3.IRecord fall back to the default comparer, and GetHashCode follows the same split
 * so that equal items hash alike. With ResolveReferences on, Equals also writes each entity's key
 * into its Origin, so comparing changes the compared objects.
 */
using System.Collections.Generic;

namespace Comparers
{
    public class ConfigurableEqualityComparer<A> : IEqualityComparer<A>
    {
        public bool ResolveReferences { get; set; } = false;
        public bool IgnoreCase { get; set; } = false;
        public App.Contracts3.QueryConfig KeyComparer { get; set; } = new App.Contracts3.DefaultQuery();

        public ConfigurableEqualityComparer() { }
        public ConfigurableEqualityComparer(App.Contracts3.QueryConfig keyComparer) { KeyComparer = keyComparer; }
        public ConfigurableEqualityComparer(App.Contracts3.QueryConfig keyComparer, bool resolveReferences) : this(keyComparer)
        {
            ResolveReferences = resolveReferences;
        }
        public ConfigurableEqualityComparer(App.Contracts3.QueryConfig keyComparer, bool resolveReferences, bool ignoreCase) : this(keyComparer, resolveReferences) { IgnoreCase = ignoreCase; }


        public bool Equals(A a, A b)
        {
            // Objects of different runtime types are never equal; two nulls pass this check and
            // fall through to the default comparison.
            if (a?.GetType() != b?.GetType()) return false;

            string aHashString = null;
            string bHashString = null;


            // The runtime types already match, so both casts succeed or both fail; two nulls reach
            // the else branch.
            App.Contracts3.IRecord xa = a as App.Contracts3.IRecord;
            App.Contracts3.IRecord xb = b as App.Contracts3.IRecord;

            if (xa != null && xb != null)
            {
                aHashString = Diagnostics.Cloner.ComputeHash(xa, KeyComparer, IgnoreCase);
                bHashString = Diagnostics.Cloner.ComputeHash(xb, KeyComparer, IgnoreCase);


                // Only entities get the key attached, and only when both values are records.
                // AttachKey stores the key as a LabelledItem caption in the entity's Origin and
                // returns that same entity.
                if (ResolveReferences && xa is App.Contracts3.IEntity) a = (A)(object)this.AttachKey(xa as App.Contracts3.IEntity, aHashString);
                if (ResolveReferences && xb is App.Contracts3.IEntity) b = (A)(object)this.AttachKey(xb as App.Contracts3.IEntity, bHashString);



                // Keys are compared as exact strings, so any case folding comes only from
                // IgnoreCase inside ComputeHash.
                return aHashString == bHashString;
            }
            else
                return EqualityComparer<A>.Default.Equals(a, b);

        }

        public int GetHashCode(A a)
        {
            // Hashing passes IgnoreCase as Equals does, so records it calls equal hash alike.
            if (a is App.Contracts3.IRecord)
                return Diagnostics.Cloner.ComputeHash(a as App.Contracts3.IRecord, KeyComparer, IgnoreCase).GetHashCode();
            else
                return a?.GetHashCode() ?? 0;
        }

        private T0 AttachKey<T0>(T0 a, string key) where T0 : App.Contracts3.IEntity 
        {
            a.Origin.AddOrReplace(new App.Contracts3.LabelledItem{Caption = key});
            return a;
        }
    }
}
