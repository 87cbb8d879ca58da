/*
 * A tree node holding one payload and a key string, with child nodes reached by string key through
 * a dictionary.
 */
using System.Collections.Generic;
using App.Contracts3;
using Resources;

namespace Analytics;

public class KeyedNode<A> : DataNode, IRecord
{
    /// <summary>
    /// A child is stored under a dictionary key that is separate from its own Key property; nothing
    /// here keeps the two equal, and Dictionary.Add throws on a duplicate key.
    /// </summary>
    private Dictionary<string, KeyedNode<A>> childrenByKey = new Dictionary<string, KeyedNode<A>>();

    /// <summary>
    /// The starting key comes from a resource table entry, not a literal.
    /// </summary>
    private string key = StringTable.Text010();

    private A payload = default(A);

    public virtual Dictionary<string, KeyedNode<A>> ChildrenByKey
    {
        get
        {
            return childrenByKey;
        }
        set
        {
            childrenByKey = value;
        }
    }

    public virtual string Key
    {
        get
        {
            return key;
        }
        set
        {
            key = value;
        }
    }

    public virtual A Payload
    {
        get
        {
            return payload;
        }
        set
        {
            payload = value;
        }
    }
}
