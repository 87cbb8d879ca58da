/*
 * Creates a native console window for the process and points .NET's standard output, error and
 * input streams at it, so later Console calls use that window. CloseConsole detaches the process
 * from it again.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using App.Strings;

namespace App.Slots;

public class ConsoleHost {
    [DllImport("kernel32.dll", EntryPoint = "AllocConsole")]
    private static extern bool AllocConsole();

    [DllImport("kernel32.dll", EntryPoint = "FreeConsole")]
    private static extern bool FreeConsole();

    public static void OpenConsole() {
        AllocConsole();
        // AutoFlush makes each write appear in the window at once instead of waiting in the
        // writer's buffer.
        Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
        Console.SetError(new StreamWriter(Console.OpenStandardError()) { AutoFlush = true });
        Console.SetIn(new StreamReader(Console.OpenStandardInput()));
        Console.WriteLine(StringTable.LazyString245());
    }

    public static void CloseConsole() {
        FreeConsole();
    }
}
