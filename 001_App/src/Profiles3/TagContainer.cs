/*
 * A command record carrying a set of string tags. The HashSet keeps each distinct tag once, so
 * adding the same tag twice leaves one entry.
 */
using System.Collections.Generic;
using App.Contracts3;

namespace Profiles3;

public class TagContainer : Command, IRecord
{
    private HashSet<string> tags = new HashSet<string>();

    public virtual HashSet<string> Tags
    {
        get
        {
            return tags;
        }
        set
        {
            tags = value;
        }
    }
}
