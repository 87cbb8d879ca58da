/*
 * Bundles a cache key with its owning scope and a shared flag into an immutable value whose
 * equality and hash depend on Id alone, so Owner and IsShared never tell two keys apart.
 */
#nullable enable

namespace App.Caching.Keys
{
    internal readonly struct ItemKey
    {
        public readonly CacheKey Id;
        public readonly CacheScope Owner;
        public readonly bool IsShared;
        public ItemKey(CacheKey id, CacheScope owner, bool isShared = false)
        {
            Id = id;
            Owner = owner;
            IsShared = isShared;
        }
        /// <summary>
        /// Casting both Ids to object makes this a reference comparison, bypassing any equality
        /// CacheKey defines.
        /// </summary>
        public static bool operator ==(ItemKey left, ItemKey right) => (object)left.Id == (object)right.Id;
        public static bool operator !=(ItemKey left, ItemKey right) => !(left == right);
        public override bool Equals(object? obj)
        {
            if (obj is ItemKey)
            {
                ItemKey other = (ItemKey)obj;
                return this == other;
            }
            return false;
        }
        /// <summary>
        /// Hashing only Id keeps hashes consistent with equality, which ignores Owner and IsShared.
        /// </summary>
        public override int GetHashCode() => Id.GetHashCode();
    }
}
