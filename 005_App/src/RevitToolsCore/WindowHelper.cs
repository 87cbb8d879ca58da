// Missing own type written from its callers: a window of the commands is owned by the host's main
// window. It is part 001's DialogRegistry.SetOwner under the commands' name.
using System.Windows;
using Geometry5;

namespace RevitToolsCore
{
    public static class WindowHelper
    {
        public static void SetOwner(Window window) => DialogRegistry.SetOwner(window);
    }
}
