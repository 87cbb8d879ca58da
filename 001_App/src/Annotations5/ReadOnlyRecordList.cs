/*
 * Holds a read-only snapshot of Bucket records, copied from the sequence given to the constructor.
 */
using Annotations5;
using App.Options2;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Model.Options;
using App.Contracts3;
namespace Annotations5;
public class ReadOnlyRecordList : ValueListBase, IDescribed, IRecord
{
    public virtual ReadOnlyCollection<Bucket> Records { get; }
    public ReadOnlyRecordList(IEnumerable<Bucket> records)
    {
        // ToList runs the sequence once here, and a null sequence throws.
        Records = new(records.ToList());
    }
}
