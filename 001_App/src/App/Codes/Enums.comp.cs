/*
 * Defines the shared error codes and a five-level priority scale, with None at zero so a
 * default-initialized ErrorCode is None.
 */
namespace App.Codes {
    public enum ErrorCode {
        
        None = 0,
        
        Invalid = 1,
        
        Missing = 2,
        
        Expired = 3,
        
        Denied = 4,
        
        Timeout = 5,
        
        Conflict = 6,
        
        Unavailable = 7,
        
        Busy = 8,
        
        Cancelled = 9,
        
        Overflow = 10,
        
        Underflow = 11,
        
        Corrupt = 12,
        
        Unsupported = 13,
        
        Locked = 14,
        
        Empty = 15,
        
        Full = 16,
        
        Stale = 17,
        
        Duplicate = 18,
        
        Pending = 19,
        
        Aborted = 20,
    }
    
    /// <summary>
    /// Values rise from Low to Critical, so comparing the integers orders priorities.
    /// </summary>
    public enum Priority {
        
        Low = 0,
        
        Normal = 1,
        
        High = 2,
        
        Urgent = 3,
        
        Critical = 4,
    }
}
