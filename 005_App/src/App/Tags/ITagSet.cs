/*
 * Contract of eleven settable object slots, Tag1 through Tag11, with no type or meaning fixed
 * here.
 */
namespace App.Tags
{
    public interface ITagSet
    {
        /// <summary>
        /// Every slot is typed as object, so value types are boxed when set and must be cast back
        /// when read.
        /// </summary>
        object Tag1
        {
            get;
            set;
        }
        object Tag2
        {
            get;
            set;
        }
        object Tag3
        {
            get;
            set;
        }
        object Tag4
        {
            get;
            set;
        }
        object Tag5
        {
            get;
            set;
        }
        object Tag6
        {
            get;
            set;
        }
        object Tag7
        {
            get;
            set;
        }
        object Tag8
        {
            get;
            set;
        }
        object Tag9
        {
            get;
            set;
        }
        object Tag10
        {
            get;
            set;
        }
        object Tag11
        {
            get;
            set;
        }
    }
}
