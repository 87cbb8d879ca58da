using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using App.Attachments;

namespace Diagnostics
{
    /// <summary>
    /// The add-in's message log. Every message becomes a <see cref="TimestampedRecord"/> whose Code
    /// is the text: errors in state Write, warnings in state Append, notes in state Read. The
    /// records of the current command are read back through <see cref="Cloner.GetRecords"/>; the
    /// ribbon shows errors and warnings after a command. Listeners get each record as it is added.
    /// </summary>
    public static partial class Logger
    {
        private static readonly List<TimestampedRecord> records = new List<TimestampedRecord>();

        private static readonly Stack<bool[]> suppressed = new Stack<bool[]>();

        private static event EventHandler<TimestampedRecord> RecordAdded;

        private static string logFile;

        private static bool running;

        internal static List<TimestampedRecord> Records
        {
            get { lock (records) return records.ToList(); }
        }

        private static void Add(string message, AccessMode state)
        {
            bool[] flags = suppressed.Count > 0 ? suppressed.Peek() : null;
            if (flags != null && flags[state == AccessMode.Write ? 0 : state == AccessMode.Append ? 1 : 2]) return;
            var record = new TimestampedRecord { Code = message ?? string.Empty, State = state };
            lock (records) records.Add(record);
            if (logFile != null)
            {
                try { File.AppendAllText(logFile, $"{record.CreatedAt:o}\t{state}\t{record.Code}{Environment.NewLine}"); }
                catch (IOException) { }
            }
            RecordAdded?.Invoke(null, record);
        }

        private static void AddError(string message, Exception exception) => Add(exception == null ? message : message + Environment.NewLine + exception, AccessMode.Write);

        // Errors.
        public static void Error(string message) => Add(message, AccessMode.Write);
        public static void LogError(string message) => Add(message, AccessMode.Write);
        public static void LogError(Exception exception, string message) => AddError(message, exception);
        public static void LogException(Exception exception, string message) => AddError(message, exception);
        public static void ReportError(string message) => Add(message, AccessMode.Write);
        public static void AddError(string message) => Add(message, AccessMode.Write);
        public static void Err(string message) => Add(message, AccessMode.Write);
        public static void ExceptionLog(string message) => Add(message, AccessMode.Write);
        public static void RuntimeError(string message) => Add(message, AccessMode.Write);
        public static void PutError(string message) => Add(message, AccessMode.Write);
        public static void Fail(string message) => Add(message, AccessMode.Write);
        public static void WriteError(string message) => Add(message, AccessMode.Write);
        public static void ErrorDataAdd(string message) => Add(message, AccessMode.Write);
        public static void ShowError(string message) => Add(message, AccessMode.Write);
        public static void ShowErrorMessage(string message) => Add(message, AccessMode.Write);
        public static void ShowMsgBoxError(string message) => Add(message, AccessMode.Write);
        public static void LogAndBreak(string message) => Add(message, AccessMode.Write);
        public static void LogErrorToFileWithStackTrace(string message) => Add(message + Environment.NewLine + Environment.StackTrace, AccessMode.Write);
        public static void LogErrorAngGetBackToCurrentApplication(string message) => Add(message, AccessMode.Write);
        public static void RecordError(string message) => Add(message, AccessMode.Write);

        // Warnings.
        public static void Warn(string message) => Add(message, AccessMode.Append);
        public static void Warning(string message) => Add(message, AccessMode.Append);
        public static void LogWarning(string message) => Add(message, AccessMode.Append);
        public static void LogWarning(Exception exception, string message) => Add(exception == null ? message : message + Environment.NewLine + exception, AccessMode.Append);
        public static void WarningLog(string message) => Add(message, AccessMode.Append);
        public static void WarningAdd(string message) => Add(message, AccessMode.Append);
        public static void AddWarning(string message) => Add(message, AccessMode.Append);
        public static void WarnString2RevitUser(string message) => Add(message, AccessMode.Append);
        public static void ShowWarning(string message) => Add(message, AccessMode.Append);
        public static void ShowWarningMessage(string message) => Add(message, AccessMode.Append);
        public static void ShowMessage(string message) => Add(message, AccessMode.Append);
        public static void ShowMessageBox(string message) => Add(message, AccessMode.Append);
        public static void Notify(string message) => Add(message, AccessMode.Append);
        public static void Alert(string message) => Add(message, AccessMode.Append);
        public static void Display(string message) => Add(message, AccessMode.Append);
        public static void Report(string message) => Add(message, AccessMode.Append);
        public static void ToReport(string message) => Add(message, AccessMode.Append);
        public static void AddRecord(string message) => Add(message, AccessMode.Append);
        public static void RecordWarning(string message) => Add(message, AccessMode.Append);

        // Notes.
        public static void Log(string message) => Add(message, AccessMode.Read);
        public static void Info(string message) => Add(message, AccessMode.Read);
        public static void LogInfo(string message) => Add(message, AccessMode.Read);
        public static void Information(string message) => Add(message, AccessMode.Read);
        public static void WriteInfo(string message) => Add(message, AccessMode.Read);
        public static void LogMessage(string message) => Add(message, AccessMode.Read);
        public static void Debug(string message) => Add(message, AccessMode.Read);
        public static void DebugAdd(string message) => Add(message, AccessMode.Read);
        public static void Print(string message) => Add(message, AccessMode.Read);
        public static void PrintLine(string message) => Add(message, AccessMode.Read);
        public static void Write(string message) => Add(message, AccessMode.Read);
        public static void WriteLine(string message) => Add(message, AccessMode.Read);
        public static void WriteLog(string message) => Add(message, AccessMode.Read);
        public static void ToLog(string message) => Add(message, AccessMode.Read);
        public static void AppendLog(string message) => Add(message, AccessMode.Read);
        public static void LogToFileWithStackTrace(string message) => Add(message + Environment.NewLine + Environment.StackTrace, AccessMode.Read);
        public static void RecordMessage(string message) => Add(message, AccessMode.Read);
        public static void RecordNote(string message) => Add(message, AccessMode.Read);

        /// <summary>
        /// Starts a new command: the records of the previous one are dropped.
        /// </summary>
        public static void StartCommand()
        {
            lock (records) records.Clear();
        }

        /// <summary>
        /// Removes the given records, e.g. those of an attempt that is retried.
        /// </summary>
        public static void Discard(List<TimestampedRecord> discarded)
        {
            lock (records) records.RemoveAll(discarded.Contains);
        }

        /// <summary>
        /// Until the matching end call, errors, warnings and notes (as flagged) are not recorded.
        /// </summary>
        public static void BeginCapture(bool errors, bool warnings, bool notes) => suppressed.Push(new[] { errors, warnings, notes });
        public static void EndCapture() { if (suppressed.Count > 0) suppressed.Pop(); }

        /// <summary>
        /// A run of a compute node: its records start from an empty log.
        /// </summary>
        public static void BeginRun()
        {
            running = true;
            StartCommand();
        }
        public static void EndRun() => running = false;
        public static void SetRunning(bool value) => running = value;

        /// <summary>
        /// Marks the start of a new section of the log with an empty note.
        /// </summary>
        public static void NewSection() => Add(string.Empty, AccessMode.Read);

        /// <summary>
        /// Records are written as they come, so there is nothing left to flush.
        /// </summary>
        public static void Flush() { }

        /// <summary>
        /// Progress is shown by the application's progress window, not by the log.
        /// </summary>
        public static void HideProgress() { }

        public static void AddListener(EventHandler<TimestampedRecord> listener) => RecordAdded += listener;
        public static void RemoveListener(EventHandler<TimestampedRecord> listener) => RecordAdded -= listener;
        public static void Subscribe(EventHandler<TimestampedRecord> listener) => RecordAdded += listener;
        public static void Unsubscribe(EventHandler<TimestampedRecord> listener) => RecordAdded -= listener;

        /// <summary>
        /// Writes every later record also to the file <paramref name="fileName"/> in
        /// <paramref name="folder"/>; with <paramref name="append"/> false the file starts empty.
        /// </summary>
        public static void Initialize(string folder, string fileName, bool append, bool keepRecords)
        {
            logFile = Path.Combine(folder, fileName);
            if (!append && File.Exists(logFile)) File.Delete(logFile);
            if (!keepRecords) StartCommand();
        }

        /// <summary>
        /// Loads every assembly file with the extension <paramref name="extension"/> ("dll" when
        /// empty) in <paramref name="folder"/>, and in its subfolders when
        /// <paramref name="recursive"/>. Assemblies already loaded are returned as loaded unless
        /// <paramref name="reload"/>. Files that fail to load are logged and skipped.
        /// </summary>
        public static List<Assembly> LoadAssemblies(string folder, string extension = "", bool recursive = false, bool reload = false)
        {
            if (string.IsNullOrEmpty(extension)) extension = "dll";
            return FindAssemblies(folder, "*." + extension.TrimStart('.', '*'), recursive, reload);
        }

        /// <summary>
        /// Loads the assembly files matching <paramref name="pattern"/> (a file-name pattern) in
        /// <paramref name="folder"/>, the add-in's own folder when empty.
        /// </summary>
        public static List<Assembly> FindAssemblies(string folder, string pattern, bool recursive = false, bool reload = false)
        {
            var result = new List<Assembly>();
            if (string.IsNullOrEmpty(folder)) folder = Path.GetDirectoryName(typeof(Logger).Assembly.Location);
            if (!Directory.Exists(folder)) return result;
            Dictionary<string, Assembly> loaded = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic && !string.IsNullOrEmpty(a.Location))
                .GroupBy(a => Path.GetFullPath(a.Location), StringComparer.OrdinalIgnoreCase).ToDictionary(g => g.Key, g => g.First(), StringComparer.OrdinalIgnoreCase);
            foreach (string file in Directory.GetFiles(folder, pattern, recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly))
            {
                try
                {
                    if (!reload && loaded.TryGetValue(Path.GetFullPath(file), out Assembly known)) result.Add(known);
                    else result.Add(reload ? Assembly.Load(File.ReadAllBytes(file)) : Assembly.LoadFrom(file));
                }
                catch (Exception ex) when (ex is BadImageFormatException || ex is FileLoadException || ex is IOException)
                {
                    Log(file + ": " + ex.Message);
                }
            }
            return result;
        }

        /// <summary>
        /// Parses an enum value by name; null when the name is not a member.
        /// </summary>
        public static object ParseEnum(Type enumType, string name, bool ignoreCase)
        {
            if (enumType == null || !enumType.IsEnum || string.IsNullOrEmpty(name)) return null;
            try { return Enum.Parse(enumType, name.Trim(), ignoreCase); }
            catch (ArgumentException) { return null; }
        }

        public static T ParseEnum<T>(string name) where T : struct
        {
            object value = ParseEnum(typeof(T), name, true);
            return value == null ? default(T) : (T)value;
        }

        private static MethodInfo FindMethod(object target, string name, object[] args)
        {
            if (target == null || string.IsNullOrEmpty(name)) return null;
            args = args ?? new object[0];
            return target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(m => m.Name == name && !m.IsGenericMethodDefinition)
                .FirstOrDefault(m =>
                {
                    ParameterInfo[] parameters = m.GetParameters();
                    if (parameters.Length != args.Length) return false;
                    for (int i = 0; i < args.Length; i++)
                    {
                        Type type = parameters[i].ParameterType;
                        if (args[i] == null ? type.IsValueType && Nullable.GetUnderlyingType(type) == null : !type.IsInstanceOfType(args[i])) return false;
                    }
                    return true;
                });
        }

        /// <summary>
        /// Calls the instance method <paramref name="name"/> of <paramref name="target"/> whose
        /// parameters take <paramref name="args"/>. False when there is none or it throws.
        /// </summary>
        public static bool TryInvoke(object target, string name, object[] args, out object result)
        {
            result = null;
            MethodInfo method = FindMethod(target, name, args);
            if (method == null) return false;
            try
            {
                result = method.Invoke(target, args ?? new object[0]);
                return true;
            }
            catch (TargetInvocationException ex)
            {
                Error(name + ": " + ex.InnerException?.Message);
                return false;
            }
        }

        public static bool TryInvoke(object target, string name, out object result) => TryInvoke(target, name, null, out result);


        /// <summary>
        /// Calls the method <paramref name="name"/>; null, with an error, when it cannot be called.
        /// </summary>
        public static object InvokeMethod(object target, string name, object[] args = null)
        {
            if (TryInvoke(target, name, args, out object result)) return result;
            Error(name + ": " + target?.GetType().FullName);
            return null;
        }

        /// <summary>
        /// Reads the property or field <paramref name="name"/>, or calls the method of that name.
        /// </summary>
        public static dynamic InvokeMember(object target, string name, object[] args = null)
        {
            if ((args == null || args.Length == 0) && TryGetProperty(target, name, out object value)) return value;
            return InvokeMethod(target, name, args);
        }

        /// <summary>
        /// Reads the property or field <paramref name="name"/> of <paramref name="target"/>; false
        /// when it has none.
        /// </summary>
        public static bool TryGetProperty(object target, string name, out object value)
        {
            value = null;
            if (target == null || string.IsNullOrEmpty(name)) return false;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            PropertyInfo property = target.GetType().GetProperties(flags).FirstOrDefault(p => p.Name == name && p.GetIndexParameters().Length == 0);
            if (property != null && property.CanRead)
            {
                value = property.GetValue(target);
                return true;
            }
            FieldInfo field = target.GetType().GetField(name, flags);
            if (field == null) return false;
            value = field.GetValue(target);
            return true;
        }



        /// <summary>
        /// Closes a generic method definition over the types of its arguments, inferring each type
        /// parameter from the first parameter that uses it.
        /// </summary>
        public static MethodInfo MakeConcreteMethod(MethodInfo method, List<Type> argumentTypes)
        {
            if (method == null || !method.IsGenericMethodDefinition) return method;
            Type[] typeArguments = method.GetGenericArguments();
            var found = new Type[typeArguments.Length];
            ParameterInfo[] parameters = method.GetParameters();
            for (int i = 0; i < parameters.Length && i < argumentTypes.Count; i++)
                if (argumentTypes[i] != null) Infer(parameters[i].ParameterType, argumentTypes[i], typeArguments, found);
            if (found.Any(t => t == null)) return null;
            try { return method.MakeGenericMethod(found); }
            catch (ArgumentException) { return null; }
        }

        private static void Infer(Type parameterType, Type argumentType, Type[] typeArguments, Type[] found)
        {
            if (parameterType.IsByRef) parameterType = parameterType.GetElementType();
            if (parameterType.IsGenericParameter)
            {
                int index = Array.IndexOf(typeArguments, parameterType);
                if (index >= 0 && found[index] == null) found[index] = argumentType;
                return;
            }
            if (parameterType.IsArray && argumentType.IsArray)
            {
                Infer(parameterType.GetElementType(), argumentType.GetElementType(), typeArguments, found);
                return;
            }
            if (!parameterType.IsGenericType) return;
            Type definition = parameterType.GetGenericTypeDefinition();
            Type match = argumentType.IsGenericType && argumentType.GetGenericTypeDefinition() == definition ? argumentType
                : argumentType.GetInterfaces().Concat(BaseTypes(argumentType)).FirstOrDefault(t => t.IsGenericType && t.GetGenericTypeDefinition() == definition);
            if (match == null) return;
            Type[] inner = parameterType.GetGenericArguments();
            Type[] actual = match.GetGenericArguments();
            for (int i = 0; i < inner.Length; i++) Infer(inner[i], actual[i], typeArguments, found);
        }

        private static IEnumerable<Type> BaseTypes(Type type)
        {
            for (Type t = type.BaseType; t != null; t = t.BaseType) yield return t;
        }

        /// <summary>
        /// Closes a generic method definition over <paramref name="types"/> given in the order of
        /// its type parameters.
        /// </summary>
        public static MethodInfo MakeGenericMethodFromTypes(MethodInfo method, IEnumerable<Type> types)
        {
            Type[] array = types?.ToArray() ?? new Type[0];
            if (method == null || !method.IsGenericMethodDefinition || method.GetGenericArguments().Length != array.Length) return null;
            return method.MakeGenericMethod(array);
        }
    }

    /// <summary>
    /// The log calls that callers write on the message itself (<c>text.LogError()</c>); the plain
    /// forms stay on <see cref="Logger"/>, where <c>using static</c> callers find them.
    /// </summary>
    public static class LogExtensions
    {
        public static void LogError(this string message) => Logger.LogError(message);
        public static void LogWarning(this string message) => Logger.LogWarning(message);
    }
}
