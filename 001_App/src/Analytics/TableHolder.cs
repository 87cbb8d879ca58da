/*
 * An entity carrying one System.Data DataTable, which stays null until it is assigned.
 */
using System.Data;
using App.Contracts3;

namespace Analytics;

public class TableHolder : EntityBase
{
    private DataTable table;

    public virtual DataTable Table
    {
        get
        {
            return table;
        }
        set
        {
            table = value;
        }
    }
}
