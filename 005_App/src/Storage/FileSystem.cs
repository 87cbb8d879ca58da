// The base of 005's table adapters. Categories.ExcelConverter overrides reading and writing; a
// source is a DataModel.ElementCriterion (table, sheet or typed reference, or a group of them).
using System.Collections.Generic;
using System.Linq;

namespace Storage
{
    public abstract class FileSystem
    {
        public virtual IEnumerable<object> ReadRecords(DataModel.ElementCriterion p = null, Containers.ScopeKind q = Containers.ScopeKind.Default, Containers.TableModelBase r = null)
        {
            return ReadEntries(p, r);
        }

        public virtual List<object> WriteRecords(IEnumerable<object> o, string p = "", Containers.LookupMode q = Containers.LookupMode.Value6, Containers.TableModelBase r = null)
        {
            return new List<object>();
        }

        protected abstract IEnumerable<Core.IProperties> ReadEntries(DataModel.ElementCriterion o, Containers.TableModelBase p = null);

        /// <summary>A source that already is a criterion is taken as it is; anything else is refused.</summary>
        public virtual bool TryCreateSource(object o, out DataModel.ElementCriterion p)
        {
            p = o as DataModel.ElementCriterion;
            return p != null;
        }
    }
}
