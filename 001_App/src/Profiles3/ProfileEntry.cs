/*
 * Links one ProfileDetails to a timestamp and a list of related entities.
 */
using System;
using System.Collections.Generic;
using App.Contracts3;

namespace Profiles3;

public class ProfileEntry : EntityBase
{
    private ProfileDetails details;

    /// <summary>
    /// Until set, Timestamp holds default(DateTime), which is DateTime.MinValue.
    /// </summary>
    private DateTime timestamp;

    /// <summary>
    /// Records starts null rather than empty, so callers have to assign a list before adding to it.
    /// </summary>
    private List<IEntity> records;

    public virtual ProfileDetails Details
    {
        get
        {
            return details;
        }
        set
        {
            details = value;
        }
    }

    public virtual DateTime Timestamp
    {
        get
        {
            return timestamp;
        }
        set
        {
            timestamp = value;
        }
    }

    public virtual List<IEntity> Records
    {
        get
        {
            return records;
        }
        set
        {
            records = value;
        }
    }
}
