/*
 * Writes telemetry records as JSON lines to one shared log file per process, and keeps an
 * in-memory map from item key to a resolved first file name. TrackEvent resolves that name from
 * the caller, from error items, from the cache, or by raising the changed event so that
 * subscribers can fill FirstRevitFileName. CacheAndSave stores the name and, when it changed,
 * rewrites matching records in the log on a background task, while WriteRecordAsync appends each
 * new record on a background task. fileLock guards the cache and the shared stream, which is
 * opened lazily after old logs are purged and closed at process exit. Other members compile
 * expression-tree delegates for building objects and reading or writing IItemStore rows, describe
 * types, build a namespace tree, report exceptions and save snapshots.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using App.Strings;
using App.Ratios;
using AssemblyHooks;
using Analytics2;
using Core;
using Documents;
using Frames;
using x2a0e6201bcc55f9d;
using JsonSerialization;

namespace FileRecords
{
public static class TelemetryHub
{
  /// <summary>
  /// Set before the scan in InitializeFromAssemblyDirectory, so the scan runs at most once per
  /// process even when it matches nothing.
  /// </summary>
  static bool isAssemblyLoaded = false;

  private static object fileLock = new object();
  /// <summary>
  /// Opened by GetLogStream on first use and reused for the whole process; every read and write of
  /// it happens inside lock (fileLock), and OnProcessExit closes it.
  /// </summary>
  private static FileStream? logFileStream = null;

  static string? _version = null;

  /// <summary>
  /// 28 days expressed in 100-nanosecond ticks, that is 24,192,000,000,000; PurgeOldLogs deletes
  /// log files whose tick token is at least this old.
  /// </summary>
  static long logTimeLimitTicks = TimeSpan.FromDays(28).Ticks;

  /// <summary>
  /// Keyed by item key only, not by file, holding the resolved first file name; TrackEvent and
  /// CacheAndSave read and write it under fileLock.
  /// </summary>
  static Dictionary<string, string> aCache = new Dictionary<string, string>();

  /// <summary>
  /// Item keys that have passed through TrackEvent; CacheIfAbsent acts only on keys in this set.
  /// </summary>
  static HashSet<string> oRead = new HashSet<string>();
  /// <summary>
  /// When true, TrackEvent does not raise changed for uncached keys, but it still writes the record
  /// with whatever name it has.
  /// </summary>
  static bool forceResetValues = false;

  /// <summary>
  /// Handlers receive a Documents.LogEventArgs as the EventArgs and can set its FirstRevitFileName
  /// to supply a name.
  /// </summary>
  private static event EventHandler changed;

  /// <summary>
  /// For a key already seen by TrackEvent that has no non-empty cached name, asks subscribers for a
  /// name, passing value as El. A blank file name or key, a null value, an unseen key or an
  /// existing cached name leaves everything unchanged.
  /// </summary>
  public static void CacheIfAbsent(string revitFileName, string itemKey, string value)
  {
    if (string.IsNullOrWhiteSpace(revitFileName) || string.IsNullOrWhiteSpace(itemKey)) return;
    if (value != null)
    {
      if (oRead.Contains(itemKey))
      {
        string currentValueFromCache;
        aCache.TryGetValue(itemKey, out currentValueFromCache);
        if (string.IsNullOrEmpty(currentValueFromCache))
        {
          Documents.LogEventArgs args = new Documents.LogEventArgs()
          {
            SourceRevitFileName = revitFileName,
            ParsedMember = itemKey,
            El = value
          };
          OnChanged(args);
          // Only a non-blank answer is cached; if no handler sets a name, nothing is stored and a
          // later call asks again.
          if (!string.IsNullOrWhiteSpace(args.FirstRevitFileName))
          {
            currentValueFromCache = args.FirstRevitFileName;
            CacheAndSave(revitFileName, itemKey, currentValueFromCache);
          }
        }
      }
    }
  }

  /// <summary>
  /// Compiles a delegate that creates the type through its parameterless constructor, then sets
  /// each member's property from args[i] in list order. For example, members [A:int, B:string] give
  /// args =&gt; { var t = new T(); t.A = (int)args[0]; t.B = (string)args[1]; return t; }. A
  /// missing property or setter named by ItemKey makes building throw.
  /// </summary>
  public static Func<object[], object> CompileObjectFactory(Type type, List<ColumnSpec> members)
  {
    var argsParam = Expression.Parameter(typeof(object[]), StringTable.Text235());
    // Each element is cast to its member type inside the delegate, so a mismatched or too-short
    // args array fails when the delegate is called, not when it is compiled.
    var argsExprs = members.Select((m, i)
        => Expression.Convert(Expression.ArrayIndex(argsParam, Expression.Constant(i)), m.MemberType))
      .ToArray();

    var tempVar = Expression.Variable(type, StringTable.Text236());

    // 변환식을 생성합니다.
    var assigns = new List<Expression>();
    
    // Creation must come first in the block, because every setter call that follows targets
    // tempVar.
    assigns.Add(Expression.Assign(tempVar, Expression.New(type)));
    
    for (var i = 0; i < members.Count; i++)
    {
      var member = members[i];
      var prop = type.GetProperty(member.ItemKey);
      var setter = prop.GetSetMethod();
      var setExpr = Expression.Call(tempVar, setter!, argsExprs[i]);
      
      assigns.Add(setExpr);
    }
    
    // A block's value is its last expression, so ending with tempVar makes the populated instance
    // the result.
    assigns.Add(tempVar);
    
    //변환식 생성
    var block = Expression.Block(new[] {tempVar}, assigns);
    
    // Adjusting the type of the 'call' to be of type object
    return Expression.Lambda<Func<object[], object>>(
        Expression.Convert(block, typeof(object)), // Adding a conversion to type 'object'
        argsParam)
      .Compile();
  }
  
  /// <summary>
  /// Builds a one-line caption from the namespace and name, followed by public property captions of
  /// the form "display type name, separator, property name", skipping four excluded names. It stops
  /// at topPropertiesCount, or when the current caption is longer than captionMaxCount, and then
  /// appends a count of the remaining properties. For example, 8 short properties with the default
  /// of 5 give five captions followed by MoreCountFormat with 3.
  /// </summary>
  public static string DescribeType(this Type type, int topPropertiesCount = 5, int captionMaxCount = 40)
  {
    var t = type.Namespace + StringTable.Text168() + type.Name + StringTable.Text168() + type.Name + StringTable.TypeCaptionOpen();
    try
    {
      var excludedProperties = new[] { StringTable.Text257(), StringTable.Text260(), StringTable.Text262(), StringTable.CachedString437() };

      var properties = type.GetProperties()
        .Where(x => !excludedProperties.Contains(x.Name))
        .ToArray();

      var captions = StringTable.Text9();

      if (properties.Any())
        for (var i = 0; i < properties.Count(); i++)
        {
          var currentCaption =
            EnumHelper.GetTypeDisplayName(properties[i].PropertyType, false, false, StringTable.Text244(), StringTable.Text240(), StringTable.Text245()) + StringTable.Text0() +
            properties[i].Name;

          if (i > 0) captions += StringTable.Text240();
          // string.Join over a single element returns just that element, so the length test looks
          // only at the current caption. The separator is already added, so it also precedes the
          // "more" text.
          if (i >= topPropertiesCount || string.Join(captions, new[] { currentCaption }).Length > captionMaxCount)
          {
            // properties.Length - i counts the current property and every property after it.
            captions += string.Format(StringTable.MoreCountFormat(), properties.Length - i);
            break;
          }

          captions += currentCaption;
        }

      t += captions;
    }
    catch (Exception ex)
    {
      // On any reflection or formatting failure, a warning is logged and fallback text is appended
      // in place of the captions; the closing text below is added in both cases.
      Logger.LogWarning(StringTable.CachedString472() + type.Name + StringTable.TypeErrorSeparator() + ex.ToString());
      t += StringTable.Text249();
    }

    t += StringTable.Text243();

    return t;
  }
  
  /// <summary>
  /// Compiles (store, index) =&gt; (object)((resultType)store).Get&lt;V&gt;(index), choosing the
  /// getter name by accessor code (0, 1, or anything else). Array item types get the value copied
  /// into a V[] through Enumerable.ToArray. For code 1 reference types other than the two named
  /// types, the value is wrapped by a one-argument constructor that accepts one of those types,
  /// when such a constructor exists.
  /// </summary>
  public static Func<IItemStore, int, object> CreateRowGetter(Type resultType, Type itemType)
  {
    var fnc = ObjectCloner.GetAccessorInfo(itemType);

    string getterFuncName;
    switch (fnc.code)
    {
      case 0:
        getterFuncName = StringTable.GetMethodName();
        break;

      case 1:
        getterFuncName = StringTable.Get2MethodName();
        break;

      default:
        getterFuncName = StringTable.Get3MethodName();
        break;
    }
    
    var internalGetter = fnc.valType;
    // MakeGenericMethod rejects by-ref type arguments, so a ref value type is reduced to its
    // element type.
    if (internalGetter.IsByRef && internalGetter.HasElementType)
      internalGetter = internalGetter.GetElementType() ;
    
    // resultType must expose exactly one public method with this name; a null result or an
    // ambiguous match throws here.
    var genericMethodInfo = resultType.GetMethod(getterFuncName).MakeGenericMethod(internalGetter);

    var t1Param = Expression.Parameter(typeof(IItemStore), StringTable.StoreParameterName());
    var iParam = Expression.Parameter(typeof(int), StringTable.IndexParameterName());
    var itemParam = new[] { t1Param, iParam };
    
    var arg_output = new Expression[] { iParam };
    // The cast happens when the delegate runs, so passing a store of another type throws
    // InvalidCastException at call time.
    var callSource = Expression.Convert(t1Param, resultType);
    var callExpression = Expression.Call(callSource, genericMethodInfo, arg_output);
    
    var lambdaSource = Expression.Convert(callExpression, typeof(object));
    var lambdaExpression = Expression.Lambda<Func<IItemStore, int, object>>(lambdaSource, itemParam);
    var lambdaFunc = lambdaExpression.Compile();
    
    if(itemType.IsArray)
    {
      var arrayConverter = typeof(Enumerable).GetMethod(StringTable.ToArrayMethodName()).MakeGenericMethod(fnc.valType);
      // 일반 IEnumerable<object>를 T[] 형식으로 변환하는 람다 표현식 생성
      var aParam = Expression.Parameter(typeof(object), StringTable.ValueParameterName());
      // The getter's boxed result must implement IEnumerable<V>; ToArray then copies it into a new
      // array.
      var ArrCallExpression = Expression.Call(null, arrayConverter, new Expression[] { Expression.Convert(aParam, typeof(IEnumerable<>).MakeGenericType(fnc.valType)) });
      var lexpress = Expression.Lambda<Func<object, object>>(ArrCallExpression, aParam);
      var convertFunc2 = lexpress.Compile();
      // 배열로 변환하는 델리게이트 생성
      
      object ArrayGetter(IItemStore prop, int index)
      {
        var res = lambdaFunc(prop, index);
        var arr = convertFunc2(res);
        return arr;
      }
      
      return ArrayGetter;
    }
    else if(fnc.code == 1 && !itemType.IsValueType && itemType.Name != StringTable.Text280() && itemType.Name != StringTable.Text285())
    {
      // The first constructor that has a single parameter named as one of the two types wins; if
      // none is found, the plain getter is returned.
      foreach (var constructor in itemType.GetConstructors())
      {
        var parameters = constructor.GetParameters();
        if(parameters.Count() == 1)
        {
          var argType = parameters[0].ParameterType.Name;
          if (argType == StringTable.Text280() || argType == StringTable.Text285())
          {
            var p = Expression.Parameter(typeof(object), StringTable.ValueParameterName()); 
            var newExp = Expression.New(constructor, Expression.Convert(p, parameters[0].ParameterType)); 
            var lambda = Expression.Lambda<Func<object, object>>(newExp, p);
            var t = lambda.Compile();
            // ClassGetter is a local function, so it can be returned before its declaration; it
            // captures both lambdaFunc and the compiled constructor t.
            return ClassGetter;
            object ClassGetter(IItemStore prop, int index)
            {
              var temp = lambdaFunc(prop, index);
              var ret = t(temp);
              return ret;
              
            }  
          }
        }
      }
      return lambdaFunc;
    }
    else
      return lambdaFunc;
  }
  
  /// <summary>
  /// Looks for loaded assemblies whose simple name (the text before the first comma of FullName)
  /// equals the host name. Only when exactly one matches is its directory scanned with the
  /// supported-assembly pattern.
  /// </summary>
  public static void InitializeFromAssemblyDirectory()
  {
    if (!isAssemblyLoaded)
    {
      isAssemblyLoaded = true;
      var assemblies = AppDomain.CurrentDomain.GetAssemblies()
        .Where(x => (x.FullName.Split(new[] { ',' }).First() == StringTable.HostAssemblyName()));
      if (assemblies.Count() == 1)
      {
        var path = Path.GetDirectoryName(assemblies.First().Location);

        Logger.FindAssemblies(path, StringTable.SupportedAssemblyPattern(), false, false);
      }
    }
  }
  
  /// <summary>
  /// Returns the supported assemblies in the top level of the assembly directory that are absent
  /// from cachedAssemblies or newer than their cached time. Each of them is loaded with
  /// Assembly.LoadFrom and logged, and its name is returned in its on-disk case. A null cache logs
  /// an error and returns an empty list.
  /// </summary>
  public static List<string> FindChangedAssemblies(Dictionary<string, DateTime> cachedAssemblies)
  {
    if (cachedAssemblies == null)
    {
      Logger.Error(StringTable.MissingCacheMessage());
      return new List<string>();
    }

    //캐시된 어셈블리
    var cachedAssemblyDict = cachedAssemblies.ToDictionary(kvp => kvp.Key.ToLower(), kvp => kvp.Value);
    var qVal = new List<string>();

    //폴더 내 어셈블리
    var assemFiles = Directory.GetFiles(ObjectCloner.GetAssemblyDirectory(), StringTable.Text206(), SearchOption.TopDirectoryOnly);
    var regSupportedAssemblies = new Regex(StringTable.SupportedAssemblyPattern());
    foreach (var assemFile in assemFiles)
    {
      var assemFileNameWoExt = Path.GetFileNameWithoutExtension(assemFile);
      if (regSupportedAssemblies.IsMatch(assemFileNameWoExt))
      {
        var itemKeyLower = assemFileNameWoExt.ToLower();
        // Cached times are compared with UTC write times. For example, cached 10:00 UTC against a
        // file written at 10:05 UTC counts as changed.
        if (!cachedAssemblyDict.ContainsKey(itemKeyLower) ||
            cachedAssemblyDict[itemKeyLower] < File.GetLastWriteTimeUtc(assemFile))
        {
          // LoadFrom throws on an unloadable file, and the exception leaves this method without
          // returning a list.
          var assembly = System.Reflection.Assembly.LoadFrom(assemFile);
          if (assembly != null)
          {
            Logger.Info(StringTable.LoadingAssemblyPrefix() + assemFileNameWoExt + StringTable.LoadingAssemblySuffix());
            qVal.Add(assemFileNameWoExt);
          }
        }
      }
    }

    return qVal;
  }

  public static void AddChangedHandler(EventHandler handler)
  {
    // Every handler added here runs synchronously on each OnChanged call.
    changed += handler;
  }

  public static void RemoveChangedHandler(EventHandler handler)
  {
    changed -= handler;
  }

  /// <summary>
  /// Resolves the first file name in order. A name from the first ErrorItem in errors is cached
  /// first. A caller-supplied name is cached. Otherwise the cache is read, and if it is still blank
  /// and writes are not suppressed, subscribers are asked. For example, an uncached key "k" whose
  /// handler answers "n1" gets "n1" cached, a file rewrite scheduled and a record written with Name
  /// "n1".
  /// </summary>
  public static void TrackEvent(string filePath, string category, Guid id, string kind, object el, List<Frames.LogEventArgs> errors = null, string itemKey = "", string source = "", string firstRvtFileName = "")
  {
    CacheFromErrors(filePath, itemKey, errors);
    // Marks the key before any lookup, so CacheIfAbsent can act on it later; the default empty key
    // is marked too.
    oRead.Add(itemKey);      //아이템키가 읽혔다는 표시
    if (string.IsNullOrWhiteSpace(firstRvtFileName))
    {
      lock (fileLock)
      {
        // When the key is absent, TryGetValue sets the out value to null, which the blank test
        // below treats as uncached.
        aCache.TryGetValue(itemKey, out firstRvtFileName); // 캐시된 데이터
      }
        
      if (!forceResetValues)
      {
        if (string.IsNullOrWhiteSpace(firstRvtFileName))
        {
          Documents.LogEventArgs a = new Documents.LogEventArgs()
          {
            SourceRevitFileName = filePath,
            Category = category,
            Id = id,
            Kind = kind,
            Payload = el,
            ParsedMember = itemKey,
            El = source
          };
          OnChanged(a);
          if (!string.IsNullOrWhiteSpace(a.FirstRevitFileName))
          {
            firstRvtFileName = a.FirstRevitFileName;
            CacheAndSave(filePath, itemKey, firstRvtFileName);
          }
        }
      }
    }
    else
      CacheAndSave(filePath, itemKey, firstRvtFileName);

    // Every call writes a record, including when no name was resolved.
    WriteRecordAsync(filePath, category, id, kind, el, errors, itemKey, source, firstRvtFileName);
  }

  /// <summary>
  /// Builds the LogRecord on a thread-pool task, keeping only error entries of FrameKind.Value1 (an
  /// empty list when errors is null). It serializes the record to one JSON line and appends that
  /// line under fileLock. Callers do not wait, so records from separate calls are written in task
  /// order.
  /// </summary>
  private static void WriteRecordAsync(string filePath, string category, Guid id, string kind, object el, List<Frames.LogEventArgs> errors, string itemKey, string source, string firstRvtFileName)
  {
    try
    {
      Task.Run(() =>
      {
        LogRecord item = new LogRecord()
        {
          FilePath = filePath,
          Category = category,
          Version = GetVersion(),
          Id = id,
          Kind = kind,
          Payload = el,
          Key = itemKey,
          Source = source,
          Name = firstRvtFileName,
          Items = errors == null ? new List<Frames.LogEventArgs>() : errors.Where(x => x.Kind == FrameKind.Value1).ToList()
        };

        var jStr = CommandHost.Serialize(item);

        lock (fileLock)
        {
          FileStream targetItemStream = GetLogStream(filePath);
          // leaveOpen keeps the shared stream usable after the writer is disposed; Flush pushes
          // the line out before the lock is released.
          using (StreamWriter writer = new StreamWriter(targetItemStream, Encoding.UTF8, 4096, leaveOpen: true))
          {
            writer.WriteLine(jStr);
            writer.Flush();
          }
        }
      });
    }
    catch { }
  }

  /// <summary>
  /// Caches the Value of the first ErrorItem in errors as the name for the key; a blank key or
  /// path, null errors or an empty value does nothing.
  /// </summary>
  private static void CacheFromErrors(string filePath, string itemKey, List<Frames.LogEventArgs>? errors)
  {
    if (string.IsNullOrEmpty(itemKey) || string.IsNullOrEmpty(filePath))
      return;

    var errorDescriptor = errors?.OfType<ErrorItem>().FirstOrDefault()?.Value;

    if (!string.IsNullOrEmpty(errorDescriptor))
    {
      CacheAndSave(filePath, itemKey, errorDescriptor);
    }
  }

  /// <summary>
  /// Must be called under fileLock. The first call purges old logs, creates (truncating) a file
  /// named from that call's filePath and hooks process exit; later calls return the same stream
  /// whatever filePath they pass.
  /// </summary>
  private static FileStream GetLogStream(string filePath)
  {
    if (logFileStream == null)
    {
      string dirPath = MenuSearch.GetLogDirectory();
      PurgeOldLogs(dirPath);

      string logFilePath = MenuSearch.GetLogFilePath(filePath);
      // FileShare.Read lets other processes read the log while this process holds it for writing.
      logFileStream = new FileStream(logFilePath, FileMode.Create, FileAccess.ReadWrite, FileShare.Read);
      AppDomain.CurrentDomain.ProcessExit += OnProcessExit;
    }
    return logFileStream;
  }

  // 오래된 로그 파일 정리
  private static void PurgeOldLogs(string dirPath)
  {
    // 폴더 내 파일 정리 및 유효한 파일 목록 가져오기
    long nowTicks = DateTime.UtcNow.Ticks;
    // Only files whose full path contains the log marker are considered.
    List<string> files = Directory.GetFiles(dirPath).Where(f => f.Contains(StringTable.LogFileMarker())).ToList();

    foreach (var file in files)
    {
      // The second-to-last token is read as ticks. For example, "dir/x_y_123.log" splits into
      // [dir/x, y, 123, log], giving "123"; paths with fewer than four tokens or a non-numeric
      // token are skipped.
      var tokens = file.Split(new[] { '_', '.'});
      if (tokens.Length < 4)
        continue;
      
      var tickString = tokens.Reverse().ToList()[1];
  
      var isDateParsed = long.TryParse(tickString, out long fileDataUnixTicks);

      if (isDateParsed)
      {

        var passTicks = nowTicks - fileDataUnixTicks;
          
        if(passTicks >= logTimeLimitTicks)
          File.Delete(file);
      }
    }
  }

  // 프로그램 종료 시 파일 핸들을 닫음
  private static void OnProcessExit(object sender, EventArgs e)
  {
    if (logFileStream != null)
    {
      // Releases the handle when the process exits; the stream is opened only by GetLogStream,
      // which hooks this handler.
      logFileStream.Close();
    }
  }

  static string GetVersion()
  {
    // Computed on first use and reused by every later record.
    if (_version == null)
      _version = Cloner.GetVersion();

    return _version;
  }

  private static void OnChanged(Documents.LogEventArgs args)
  {
    // The sender is null, and handlers run synchronously, so the caller can read
    // FirstRevitFileName from args right after this returns.
    changed?.Invoke(null, args);
  }

  /// <summary>
  /// Splits each entry's DisplayName on '.', drops excluded segments and builds a tree under a
  /// named root. It then hoists children while the root has a single child that has children, and
  /// trims the result. For example, "A.B.C" and "A.B.D" give root→A→B→{C,D}, which collapses to
  /// root→{C,D}.
  /// </summary>
  public static NamedNode<MenuEntry> BuildNamespaceTree(
    this IEnumerable<MenuEntry> qFolders)
  {
    var excludedSegments = new List<string>(){StringTable.NamespaceSegment1(), StringTable.NamespaceSegment2(), StringTable.Text173(), StringTable.Text192(),
      StringTable.NamespaceSegment5(), StringTable.NamespaceSegment6(), StringTable.NamespaceSegment7(), StringTable.NamespaceSegment8()};
    
    // Except is a set operation, so it also removes repeated segments; "A.B.A" becomes [A, B].
    var displaySplits = qFolders.Select(path => path.DisplayName.Split('.').Except(excludedSegments).ToList())
      .ToList();
     
    var x = NodeTreeBuilder.Build(qFolders.ToList(), displaySplits, StringTable.TreeRootName());
        
    while(x.Children.Count  == 1 && x.Children.Values.First().Children.Count > 0)
      x.Children = x.Children.Values.First().Children;
    
    x = NodeTreeTrimmer.Trim(x);
    return x;
  }

  /// <summary>
  /// Compiles (store, value, index) =&gt; ((resultType)store).Set&lt;V&gt;(index, (P)value), with
  /// the method name chosen by accessor code and P taken from the method's second parameter. With
  /// addIntAdd, IRatioValue types are set as double. The method must return bool, or compiling the
  /// lambda throws.
  /// </summary>
  public static Func<IItemStore, object, int, bool> CreateRowSetter(Type resultType, Type itemType, bool addIntAdd = true)
  {
    var fnc = ObjectCloner.GetAccessorInfo(itemType);

    var setterFuncName = fnc.code == 0 ? StringTable.SetValueMethodName()
      : fnc.code == 1 ? StringTable.SetValue2MethodName()
      : StringTable.SetValue3MethodName();

    var internalSetter = fnc.valType;
    if (addIntAdd && typeof(IRatioValue).IsAssignableFrom(internalSetter))
      internalSetter = typeof(double);
    
    var genericMethodInfo = resultType.GetMethod(setterFuncName).MakeGenericMethod(internalSetter.IsByRef ? internalSetter.GetElementType() : internalSetter);

    
    var t1Param = Expression.Parameter(typeof(IItemStore), StringTable.StoreParameterName());
    var objParam = Expression.Parameter(typeof(object), StringTable.ObjectParameterName());
    var iParam = Expression.Parameter(typeof(int), StringTable.IndexParameterName());
    var itemParams = new[] { t1Param, objParam, iParam };
    
    var arg_output  = new Expression[] { iParam,  Expression.Convert(objParam, genericMethodInfo.GetParameters()[1].ParameterType) };
    var callSource = Expression.Convert(t1Param, resultType);
    var callExpression = Expression.Call(callSource, genericMethodInfo, arg_output);

    var lambdaExpression = Expression.Lambda<Func<IItemStore, object, int, bool>>(callExpression, itemParams);
    var lambdaFunc = lambdaExpression.Compile();
    return lambdaFunc;
  }

  public static void ReportException(Exception e, string message = "")
  {
    // Only one level is unwrapped: the inner exception's message replaces the outer one, and
    // deeper causes are ignored.
    if (e.InnerException != null)
      message = message + e.InnerException.Message;
    else
      message = message + e.Message;
    
    Logger.Error(message);
  }

  public static void ReportExceptionSummary(Exception e)
  {
    string message = StringTable.DebugHeader();
    if (e.InnerException != null)
      message = message + e.InnerException.Message;
    else
      message = message + e.Message;

    // Keeps the first two stack lines that contain the project marker, trims them and drops their
    // first two characters. StackTrace is null for an exception that was never thrown, which makes
    // Split throw.
    var splitted = e.StackTrace.Split('\n')
      .Where(x => x.Contains(StringTable.ProjectFrameMarker()))
      .Take(2).ToList();

    if(splitted.Count >0)
      message += StringTable.StackLineSeparator()  + splitted[0].Trim().Substring(2);
    if(splitted.Count > 1)
      message += StringTable.SecondStackLineSeparator()  + splitted[1].Trim().Substring(2);
    message += StringTable.DebugFooter();

    Logger.Error(message);
  }

  public static bool SaveSnapshot(IStringSet idItem)
  {
    if (idItem == null)
    {
      Logger.Error(StringTable.NotStringSetMessage());
      return false;
    }
    var fullName = idItem.GetType().Namespace.Split('.');
    // The namespace must have exactly three dot-separated parts; the third becomes the file name,
    // so namespace "A.B.C" writes "C" plus the JSON extension, overwriting any existing file.
    if (fullName.Length != 3)
    {
      Logger.Error(StringTable.InvalidNamespaceMessage());
      return false;
    }

    var projectName = fullName[2];
    var jsonFilePath = Path.Combine(ObjectCloner.GetSchemaDirectory(), projectName + StringTable.JsonExtension());
    File.WriteAllText(jsonFilePath, CommandHost.Serialize(idItem));

    return true;
  }

  public static bool TryReportMessage(string message)
  {
    // A message equal to Text9 is rejected with a warning; any other message is reported as an
    // ErrorItem with a prefixed Message and the raw Value.
    if (message == StringTable.Text9())
    {
      Logger.LogWarning(StringTable.EmptyMessageWarning());
      return false;
    }
    
    AssemblyHooks.Logger.Report(new ErrorItem
    {
      Message = StringTable.MessagePrefix() + message, 
      Value = message
    });
    return true;
  }
  
  /// <summary>
  /// Overwrites the cached name for the key under the lock, even with the same value. A rewrite of
  /// the log file is scheduled only when the key is new or its value changed. For example, with
  /// "k"→"n1" cached, "n1" schedules nothing, while "n2" updates the cache and schedules a rewrite.
  /// </summary>
  public static void CacheAndSave(string revitFileName, string itemKey, string firstRvtFileName)
  {
    if(string.IsNullOrWhiteSpace(revitFileName) || string.IsNullOrWhiteSpace(itemKey))
      return;

    bool cacheValue = true;
    lock (fileLock)
    {
      
      string cachedVal;
      if (aCache.TryGetValue(itemKey, out cachedVal))
      {
        if (firstRvtFileName == cachedVal)
          cacheValue = false;
      }
      
      aCache[itemKey] = firstRvtFileName;
    }
    
    if(cacheValue)
      Task.Run(() => UpdateRecordFile(revitFileName, itemKey, firstRvtFileName));
  }

  /// <summary>
  /// Under fileLock, reads every line of the shared log from the start and sets Name on each record
  /// whose Key matches. It then writes all records back from position zero. Any exception is
  /// swallowed, and the cache keeps the new value.
  /// </summary>
  private static void UpdateRecordFile(string revitFileName, string itemKey, string value)
  {
    lock (fileLock)
    {
      try
      {
        FileStream targetFileStream = GetLogStream(revitFileName);

        targetFileStream.Position = 0;
        //파일을 읽어서 리스트로 만들기
        
        List<string> jstrs = new List<string>();
        using (StreamReader reader = new StreamReader(targetFileStream, Encoding.UTF8, true, 4096, leaveOpen: true))
        {
          while (!reader.EndOfStream)
            jstrs.Add(reader.ReadLine());
        }
        List<LogRecord?> jItems = jstrs.Select(x => CommandHost.Deserialize(x) as LogRecord).ToList();
        
        foreach (var jItem in jItems)
        {
          if (jItem == null) continue;
            
          // 키가 같으면 값을 수정
          if (jItem.Key == itemKey)
            jItem.Name = value;
        }
        
        //쓰기
        jstrs = jItems.Select(x => CommandHost.Serialize(x)).ToList();
        targetFileStream.Position = 0;
        using (StreamWriter writer = new StreamWriter(targetFileStream, Encoding.UTF8, 4096, leaveOpen: true))
        {
          foreach (string jItem in jstrs)
          {
            writer.WriteLine(jItem);
          }
          writer.Flush();
        }
        // The new content can be shorter than the old; truncating at the writer's position drops
        // leftover bytes that would otherwise remain as broken trailing lines.
        targetFileStream.SetLength(targetFileStream.Position);

      }
      catch (Exception)
      {
      }
    }
  }
  
  public static void SetWritesSuppressed(bool TorF)
  {
    // TrackEvent reads this flag on each call to decide whether to ask subscribers for uncached
    // names.
    forceResetValues = TorF;
  }
}
}
