// Missing own type written from its callers (App/Positions/Ui.cs): the time stamp that starts an
// entry of the failure log.
using System;

namespace Fentetor.Lib.Controls
{
    public static class EnvironmentInfo
    {
        public static string GetTimestamp() => DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " ";
    }
}
