/*
 * Reads a name-and-tags string back into an entity by splitting first on "<sep>" and then on
 * "<xxx>".
 */
using System;
using System.Collections.Generic;
using MongoDB.Bson;
using MongoDB.Bson.Serialization;
using App.Contracts3;

namespace App.Serialization
{
    public static class TargetListParser
    {

        public static void ParseInto<A>(this A a, string s) where A : IEntity
        {
            // A blank string leaves the entity unchanged.
            if (string.IsNullOrWhiteSpace(s)) return;
            string[] parts = s.Split(new string[] { "<sep>" }, StringSplitOptions.None);
            a.Name = parts[0].TrimEnd(new char[] { ' ' });
            // Without a separator, the existing tags are kept. Duplicate tags collapse in the set.
            if (parts.Length >= 2)
                a.Tags = new HashSet<string>(parts[1].Split(new string[] { "<xxx>" }, StringSplitOptions.None));
        }


    }
}
