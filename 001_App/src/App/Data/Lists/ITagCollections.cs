/*
 * Holds two settable untyped tag lists, so readers cast each element and a setter may swap a whole
 * list.
 */
namespace App.Data.Lists
{
    public interface ITagCollections : ConfigBase, Models5.ITagCollections, App.Contracts3.IRecord
    {
        System.Collections.Generic.List<object> TagsA
        {
            get;
            set;
        }

        System.Collections.Generic.List<object> TagsB
        {
            get;
            set;
        }
    }
}
