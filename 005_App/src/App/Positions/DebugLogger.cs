/*
 * Prints one console line pairing an optional value with the calling file name, line and member,
 * which the compiler supplies through caller-info attributes.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using App.Strings;

namespace App.Positions
{
    public static class DebugLogger
    {
        public static void WriteTrace(object a = null, [CallerFilePath] string filePath = "", [CallerLineNumber] int lineNumber = 0, [CallerMemberName] string memberName = "")
        {
            // Strips the directory part so only the bare file name is printed.
            var f = Path.GetFileName(filePath);
            Console.WriteLine($"{StringTable.Text69()}{f}{StringTable.Text70()}{lineNumber}{StringTable.Text71()}{memberName}{StringTable.Text72()}{a?.ToString()}");
        }
    }
}
