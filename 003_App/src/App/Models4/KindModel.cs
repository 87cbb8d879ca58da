/*
 * Holds a single settable Kind value, which starts at Kind.Default.
 */
using App.Wrappers;
using Geometry.Model;
using App.Records;
using App.Core;

namespace App.Models4
{
    public class KindModel : EntityBase
    {
        private Kind kind = Kind.Default;


        public virtual Kind Kind
        {
            get => kind;
            set => kind = value;
        }
    }
}
