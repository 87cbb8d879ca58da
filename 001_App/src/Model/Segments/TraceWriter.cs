using System;
using System.IO;
using System.Runtime.CompilerServices;
using Resources;

namespace Model.Segments
{
#if DEBUG

    public static class TraceWriter
    {
        /// <summary>
        /// log values with caller information to the console
        /// </summary>
        /// <param name="args"></param>
        /// <param name="filePath"></param>
        /// <param name="lineNumber"></param>
        /// <param name="memberName"></param>
        public static void Log(object args = null,
            [CallerFilePath] string filePath = "", [CallerLineNumber] int lineNumber = 0, [CallerMemberName] string memberName = "")
        {
            string shortFilePath = Path.GetFileName(filePath);
            string argsToString = args != null ? args.ToString() : null;
            Console.WriteLine(string.Format(StringTable.Text070(), shortFilePath, lineNumber, memberName, argsToString));
        }
    }

#endif
}
