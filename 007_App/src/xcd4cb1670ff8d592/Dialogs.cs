using System.Windows;

namespace xcd4cb1670ff8d592
{
    /// <summary>Shows a window of another of the product's assemblies by name (the start's
    /// RevitUiExtensions.ShowDialogAndInvoke): the window's Execute result when it is confirmed.</summary>
    public static class cA
    {
        public static object xd57fc00be15e64ee(string assemblyName, string windowName, params object[] constructorInputs)
            => global::Geometry5.RevitUiExtensions.ShowDialogAndInvoke(assemblyName, windowName, constructorInputs);
    }

    /// <summary>Makes the host's main window own a window (the start's dialog registry).</summary>
    public static class cb
    {
        public static void xf99e6e4ec41c44d9(Window window) => global::Geometry5.DialogRegistry.xf99e6e4ec41c44d9(window);
    }
}
