// The time stamp that starts an entry of the failure log (App/Positions/FailuresLogger.cs).
using System;

namespace Fentetor.Lib.Controls
{
    public static class EnvironmentInfo
    {
        public static string GetTimestamp() => DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " ";
    }
}
