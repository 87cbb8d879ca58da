/*
 * Defines four access modes, with explicit values zero through three.
 */
namespace App.Attachments {
    public enum AccessMode {
        
        Read = 0,
        
        Write = 1,
        
        Append = 2,
        
        ReadWrite = 3,
    }
}
