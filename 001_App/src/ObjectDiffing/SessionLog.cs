using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;

namespace ObjectDiffing {
    public static class SessionLog {
        private static bool logFolderInitialized = false;
        public static event EventHandler SessionEnded;
        /// <summary>
        /// This only acts on keys already seen by TrackEvent, and only when path is not null.
        /// Listeners are asked only if no non-empty value is stored for the key. A blank answer
        /// leaves the setting unchanged.
        /// </summary>
        public static void RecordSetting(string source, string key, string path) {if(string.IsNullOrWhiteSpace(source)||string.IsNullOrWhiteSpace(key))return;if(!(path is null)){if(trackedKeys.Contains(key)){string value=null;settings.TryGetValue(key,out value);if(string.IsNullOrEmpty(value)){var args=new App.Queries.RecordEventArgs{Detail=source,Code=key,Path=path};RaiseSessionEnded(args);if(!string.IsNullOrWhiteSpace(args.Owner)){value=args.Owner;SaveSetting(source,key,value);}}}}
        }
        /// <summary>
        /// Slot i of the input array feeds the setter of the property named by
        /// columns[i].Description. The type needs a public parameterless constructor, and each
        /// named property needs a public setter. Convert unboxes value types, so each slot must
        /// hold exactly spec.TargetType or null for reference types.
        /// </summary>
        public static Func<object[],object>CompileObjectFactory(Type type,List<App.Queries.ColumnSpec>columns){var input=System.Linq.Expressions.Expression.Parameter(typeof(object[]),Resources.StringTable.Text233());var values=columns.Select((spec,position)=>System.Linq.Expressions.Expression.Convert(System.Linq.Expressions.Expression.ArrayIndex(input,System.Linq.Expressions.Expression.Constant(position)),spec.TargetType)).ToArray();var instance=System.Linq.Expressions.Expression.Variable(type,Resources.StringTable.Text234());var body=new List<System.Linq.Expressions.Expression>();body.Add(System.Linq.Expressions.Expression.Assign(instance,System.Linq.Expressions.Expression.New(type)));for(int index=0;index<columns.Count;index++){var column=columns[index];var property=type.GetProperty(column.Description);var setter=property.GetSetMethod();var call=System.Linq.Expressions.Expression.Call(instance,setter,values[index]);body.Add(call);}
body.Add(instance);var block=System.Linq.Expressions.Expression.Block(new[]{instance},body);return System.Linq.Expressions.Expression.Lambda<Func<object[],object>>(System.Linq.Expressions.Expression.Convert(block,typeof(object)),input).Compile();}
        /// <summary>
        /// Properties are listed until maxProperties are shown or the length check exceeds
        /// maxLength. After that, the count of properties not shown is appended instead. For
        /// example, with 8 properties and the default 5, the text ends after five entries with a
        /// remainder of 3. Reflection errors are logged and replaced by fixed text, so a
        /// description is always returned.
        /// </summary>
        public static string DescribeType(this Type type,int maxProperties=5,int maxLength=40){string text=type.Namespace+Resources.StringTable.Text166()+type.Name+Resources.StringTable.Text166()+type.Name+Resources.StringTable.CachedString2686();try{var skipped=new[]{Resources.StringTable.Text255(),Resources.StringTable.Text258(),Resources.StringTable.Text260(),Resources.StringTable.GetCachedText432()};var properties=type.GetProperties().Where(property=>!skipped.Contains(property.Name)).ToArray();var list=Resources.StringTable.Text010();if(properties.Length > 0) {for(int index=0;index<properties.Count();index++) {string entry=Diagnostics.MemberExtensions.ToDisplayString(properties[index].PropertyType,false,false,Resources.StringTable.Text242(),Resources.StringTable.Text238(),Resources.StringTable.Text243())+Resources.StringTable.Text001()+properties[index].Name;if(index> 0)list+=Resources.StringTable.Text238();if(index>=maxProperties||string.Join(list,entry).Length>maxLength) {list+=string.Format(Resources.StringTable.CachedString2687(),properties.Length-index);break;}
list+=entry;}
}
text+=list;}
catch(Exception exception) {Diagnostics.Logger.LogWarning(Resources.StringTable.GetCachedText466()+type.Name+Resources.StringTable.CachedString2688()+exception.ToString());text+=Resources.StringTable.Text247();}
text+=Resources.StringTable.Text241();return text;}
        /// <summary>
        /// field.Position selects which generic method on factoryType is called. A by-ref element
        /// type is replaced by its element type, because MakeGenericMethod cannot take a by-ref
        /// type.
        /// </summary>
        public static Func<App.Queries.IListFactory,int, object>CreateIndexedGetter(Type factoryType, Type valueType) {
            var field = Diagnostics.Cloner.GetTypeEntry(valueType);
            var methodName = field.Rank == 0 ? Resources.StringTable.CachedString2691() : field.Rank == 1 ? Resources.StringTable.CachedString2690() : Resources.StringTable.CachedString2689();
            var elementType=field.ResolvedType;
            if(elementType.IsByRef && elementType.HasElementType)elementType=elementType.GetElementType();
            var method = factoryType.GetMethod(methodName).MakeGenericMethod(elementType);
            var factory = System.Linq.Expressions.Expression.Parameter(typeof(App.Queries.IListFactory), Resources.StringTable.CachedString2692());
            var index = System.Linq.Expressions.Expression.Parameter(typeof(int), Resources.StringTable.CachedString2693());
            var parameters = new System.Linq.Expressions.ParameterExpression[] { factory,index };
            var arguments = new System.Linq.Expressions.Expression[]{ index};
            var call = System.Linq.Expressions.Expression.Call(System.Linq.Expressions.Expression.Convert(factory, factoryType), method, arguments);
            var getter = System.Linq.Expressions.Expression.Lambda<Func<App.Queries.IListFactory, int, object>>(System.Linq.Expressions.Expression.Convert(call,typeof(object)), parameters).Compile();
            // For array values, the boxed result is passed as IEnumerable of field.Kind to a
            // generic Enumerable method, and that method's result is returned instead.
            if (valueType.IsArray) {var toArray=typeof(Enumerable).GetMethod(Resources.StringTable.CachedString2694()).MakeGenericMethod(field.ResolvedType);var values=System.Linq.Expressions.Expression.Parameter(typeof(object),Resources.StringTable.CachedString2695());var convertCall = System.Linq.Expressions.Expression.Call(null, toArray,new System.Linq.Expressions.Expression[]{System.Linq.Expressions.Expression.Convert(values,typeof(IEnumerable<>).MakeGenericType(field.ResolvedType))});var converter = System.Linq.Expressions.Expression.Lambda<Func<object, object>>(convertCall, new[] { values }).Compile();return (list, position) => converter(getter(list, position));}
 else if(field.Rank==1&&!valueType.IsValueType&&valueType.Name!=Resources.StringTable.Text278()&&valueType.Name!=Resources.StringTable.Text283()) {foreach(var constructor in valueType.GetConstructors()) {var constructorParameters=constructor.GetParameters();if(constructorParameters.Count()==1) {var parameterTypeName=constructorParameters[0].ParameterType.Name;if(parameterTypeName==Resources.StringTable.Text278()||parameterTypeName==Resources.StringTable.Text283()) {var input=Expression.Parameter(typeof(object),Resources.StringTable.CachedString2695());var creation=System.Linq.Expressions.Expression.New(constructor,Expression.Convert(input,constructorParameters[0].ParameterType));var wrapper=Expression.Lambda<Func<object,object>>(creation,input).Compile();return(list,position)=>wrapper(getter(list,position));}
}
}
return getter;}
 else return getter;}
        /// <summary>
        /// The flag is set before the lookup, so only one attempt is ever made. If the assembly is
        /// missing or loaded more than once, the logger is not initialized and the call is not
        /// retried.
        /// </summary>
        public static void InitializeLogFolder() {if(!logFolderInitialized) {logFolderInitialized=true;var assemblies=System.AppDomain.CurrentDomain.GetAssemblies().Where(assembly=>assembly.FullName.Split(',').First()==Resources.StringTable.CachedString5001());if(assemblies.Count()==1) {string folder=System.IO.Path.GetDirectoryName(assemblies.First().Location);Diagnostics.Logger.Initialize(folder,Resources.StringTable.CachedString2696(),false,false);}
}
}
        /// <summary>
        /// The key is always added to trackedKeys, even when empty, so RecordSetting can later ask
        /// listeners about it. When no owner is passed, the stored setting is used. If that is also
        /// blank and persistence is not skipped, SessionEnded listeners may supply one, and it is
        /// then saved. An owner passed in is always saved before the record is queued.
        /// </summary>
        public static void TrackEvent(string source, string reason, Guid id, string message, object data, List<App.Attachments.TimestampedRecord> attachments = null, string key = "", string path = "", string owner = "") {ApplySuffixFromAttachments(source,key,attachments);trackedKeys.Add(key);if(string.IsNullOrWhiteSpace(owner)) {lock(syncRoot) {settings.TryGetValue(key,out owner);}
if(!skipPersistence) {if(string.IsNullOrWhiteSpace(owner)) {var args=new App.Queries.RecordEventArgs{Detail=source,Reason=reason,Id=id,Message=message,Data=data,Code=key,Path=path};RaiseSessionEnded(args);if(!string.IsNullOrWhiteSpace(args.Owner)) {owner=args.Owner;SaveSetting(source,key,owner);}
}
}
}
else SaveSetting(source,key,owner);QueueRecordWrite(source,reason,id,message,data,attachments,key,path,owner);}
        /// <summary>
        /// The JSON is built off the calling thread. Only the append to the shared stream runs
        /// under syncRoot, the same lock PersistSetting holds, so a rewrite and an append never
        /// overlap. The writer is created with leaveOpen true because disposing it must not close
        /// the shared stream.
        /// </summary>
        private static void QueueRecordWrite(string source, string reason, Guid id, string message, object data, List<App.Attachments.TimestampedRecord> attachments, string key, string path, string owner) {try{System.Threading.Tasks.Task.Run(()=>{var record=new App.Contracts3.DocumentRecord{Name8=source,Title=reason,Description7=GetSessionId(),Identifier=id,Code=message,Payload=data,Label=key,Summary=path,Notes=owner,Attachments=attachments==null?new List<App.Attachments.TimestampedRecord>():attachments.Where(attachment=>attachment.State==App.Attachments.AccessMode.Write).ToList()};var json=App.Serialization.BsonExtensions.ToJsonString(record);lock(SessionLog.syncRoot) {var stream=SessionLog.GetLogStream(source);using(var writer=new System.IO.StreamWriter(stream,System.Text.Encoding.UTF8,4096,true)) {writer.WriteLine(json);writer.Flush();}
}
});}
catch {}
}
        private static void ApplySuffixFromAttachments(string source, string key, List<App.Attachments.TimestampedRecord>attachments) {if(!string.IsNullOrEmpty(key)&&!string.IsNullOrEmpty(source)) {var suffix=attachments?.OfType<App.Queries.FormatOptions2>().FirstOrDefault()?.Suffix;if(!string.IsNullOrEmpty(suffix)) {SaveSetting(source,key,suffix);}
}
}
        /// <summary>
        /// The stream is opened once per process and reused by every later write, whatever source
        /// is passed. Callers hold syncRoot, so two threads never both create it. FileMode.Create
        /// empties any existing file at that path. FileShare.Read lets other readers open the log
        /// while it is held.
        /// </summary>
        private static System.IO.FileStream GetLogStream(string source) {if(logStream==null) {var folder=DiffExtensions.EnsureTempDirectory();DeleteOldLogs(folder);var filePath=DiffExtensions.GetTempFilePath(source);logStream=new FileStream(filePath,System.IO.FileMode.Create,System.IO.FileAccess.ReadWrite,System.IO.FileShare.Read);AppDomain.CurrentDomain.ProcessExit+=OnProcessExit;}
return logStream;}
        /// <summary>
        /// The file name is split on '_' and '.', and the second-to-last piece is read as a UTC
        /// tick count. Names with fewer than four pieces, or whose piece is not a number, are kept.
        /// The full path is split, so separators in the folder name also count toward the four.
        /// </summary>
        private static void DeleteOldLogs(string folder) {var now=System.DateTime.UtcNow.Ticks;var files=System.IO.Directory.GetFiles(folder).Where(name=>name.Contains(Resources.StringTable.CachedString2742())).ToList();foreach(var file in files) {var parts=file.Split(new[] {'_','.'});if(parts.Length < 4)continue;long ticks=0;if(long.TryParse(Enumerable.Reverse(parts).ToList()[1],out ticks)) {if(now-ticks>=MaxLogAgeTicks)System.IO.File.Delete(file);}
}
}
        private static void OnProcessExit(object sender, EventArgs e) {if(logStream!=null)logStream.Close();}
        /// <summary>
        /// The session id is fetched once and then reused for every record.
        /// </summary>
        private static string GetSessionId() {return sessionId??(sessionId=Diagnostics.Cloner.GetSessionId());}
        private static void RaiseSessionEnded(App.Queries.RecordEventArgs args) =>SessionEnded?.Invoke(null,args);
        /// <summary>
        /// This is 24,192,000,000,000 ticks of 100 ns, which is 2,419,200 seconds, or 28 days.
        /// </summary>
        private static long MaxLogAgeTicks = 24192000000000L;
        private static Dictionary<string, string> settings = new Dictionary<string, string>();
        private static HashSet<string> trackedKeys = new HashSet<string>();
        private static object syncRoot = new object();
        private static System.IO.FileStream logStream = null;
        private static string sessionId = null;
        /// <summary>
        /// Items are grouped by their runtime type. A list with a mix of MemberInfo kinds goes to
        /// the described tree. Anything else falls back to splitting ToString on dots and slashes.
        /// </summary>
        public static App.Contracts3.PairHolder<List<App.Queries.ImageItem>,Analytics.KeyedNode<object>>BuildResultTree(this List<object> items) {var types=items.GroupBy(item=>item.GetType()).Select(grouping=>grouping.Key).ToList();if(types.Count==1&&types[0]==typeof(System.Reflection.MethodBase))return BuildMemberTree(items);else if(types.Count==1&&(types[0]==typeof(Type)||types[0].Name==Resources.StringTable.CachedString2697()))return BuildTypeTree(items);else if(types.All(itemType=>typeof(System.Reflection.MemberInfo).IsAssignableFrom(itemType)))return BuildDescribedTree(items);else return BuildPlainTree(items);}
        /// <summary>
        /// The loop lifts children while the root has a single child that has children of its own.
        /// This keeps a shared leading namespace from appearing as a chain of one-child nodes.
        /// Excluded segments are removed from each path before the tree is built.
        /// </summary>
        public static App.Contracts3.PairHolder<List<App.Queries.ImageItem>,Analytics.KeyedNode<object>>BuildMemberTree(this List<object> items){var keys=items.Select(item=>Diagnostics.MemberExtensions.ConvertToString(item,true).Replace(Resources.StringTable.CachedString2156(),Resources.StringTable.CachedString5002()));var entries=keys.Zip(items,(label,item)=>new App.Queries.ImageItem{Label=label,Payload=item}).ToList();var excluded=new List<string>() { Resources.StringTable.GetCachedText470(),Resources.StringTable.GetCachedText471(),Resources.StringTable.Text171(),Resources.StringTable.Text190(),Resources.StringTable.GetCachedText472(),Resources.StringTable.GetCachedText473() };var paths=keys.Select(label=>label.Split('.').Except(excluded).ToList()).ToList();var root=DataBuilders.Builders.CreateTreeNode<object>(items,paths,Resources.StringTable.CachedString2698());while(root.ChildrenByKey.Count==1&&root.ChildrenByKey.Values.First().ChildrenByKey.Count>0)root.ChildrenByKey=root.ChildrenByKey.Values.First().ChildrenByKey;root=DataBuilders.GraphExtensions.MergeOverloads(root);return new App.Contracts3.PairHolder<List<App.Queries.ImageItem>,Analytics.KeyedNode<object>>{First=entries,Second=root};}
        public static App.Contracts3.PairHolder<List<App.Queries.ImageItem>,Analytics.KeyedNode<object>>BuildTypeTree(this List<object> items){var keys=items.Select(item=>Diagnostics.MemberExtensions.ConvertToString(item,true));var entries=keys.Zip(items,(label,item)=>new App.Queries.ImageItem{Label=label,Payload=item}).ToList();var root=DataBuilders.Builders.CreateTreeNode<object>(items,keys.Select(label=>label.Split('.').ToList()).ToList(),Resources.StringTable.CachedString2699());while(root.ChildrenByKey.Count==1&&root.ChildrenByKey.Values.First().ChildrenByKey.Count>0)root.ChildrenByKey=root.ChildrenByKey.Values.First().ChildrenByKey;return new App.Contracts3.PairHolder<List<App.Queries.ImageItem>,Analytics.KeyedNode<object>>{First=entries,Second=root};}
        public static App.Contracts3.PairHolder<List<App.Queries.ImageItem>,Analytics.KeyedNode<object>>BuildDescribedTree(this List<object> items){var keys=items.Select(item=>item is Type itemType?DescribeType(itemType,5,40):Diagnostics.MemberExtensions.ConvertToString(item,true).Replace(Resources.StringTable.CachedString2156(),Resources.StringTable.CachedString5002()));var entries=keys.Zip(items,(label,item)=>new App.Queries.ImageItem{Label=label,Payload=item}).ToList();var excluded=new List<string>() { Resources.StringTable.GetCachedText470(),Resources.StringTable.GetCachedText471(),Resources.StringTable.Text171(),Resources.StringTable.Text190(),Resources.StringTable.GetCachedText472(),Resources.StringTable.GetCachedText473() };var paths=keys.Select(label=>label.Split('.').Except(excluded).ToList()).ToList();var root=DataBuilders.Builders.CreateTreeNode<object>(items,paths,Resources.StringTable.CachedString2700());while(root.ChildrenByKey.Count==1&&root.ChildrenByKey.Values.First().ChildrenByKey.Count>0)root.ChildrenByKey=root.ChildrenByKey.Values.First().ChildrenByKey;root=DataBuilders.GraphExtensions.MergeOverloads(root);return new App.Contracts3.PairHolder<List<App.Queries.ImageItem>,Analytics.KeyedNode<object>>{First=entries,Second=root};}
        private static App.Contracts3.PairHolder<List<App.Queries.ImageItem>,Analytics.KeyedNode<object>>BuildPlainTree(this List<object> items){var keys=items.Select(item=>item.ToString());var entries=keys.Zip(items,(label,item)=>new App.Queries.ImageItem{Label=label,Payload=item}).ToList();var root=DataBuilders.Builders.CreateTreeNode<object>(items,keys.Select(label=>label.Split('.','/','\\').ToList()).ToList(),Resources.StringTable.CachedString2701());while(root.ChildrenByKey.Count==1&&root.ChildrenByKey.Values.First().ChildrenByKey.Count>0)root.ChildrenByKey=root.ChildrenByKey.Values.First().ChildrenByKey;return new App.Contracts3.PairHolder<List<App.Queries.ImageItem>,Analytics.KeyedNode<object>>{First=entries,Second=root};}
        private static bool skipPersistence = false;
        /// <summary>
        /// When weightedAsDouble is set, IWeighted element types are handled as double. The boxed
        /// value is converted to the type of the method's second parameter, and the method's bool
        /// result is returned as is.
        /// </summary>
        public static Func<App.Queries.IListFactory,object,int, bool> CreateValueSetter(Type factoryType, Type valueType, bool weightedAsDouble = true) {
            var field = Diagnostics.Cloner.GetTypeEntry(valueType);
            var methodName = field.Rank == 0 ? Resources.StringTable.CachedString2704() : field.Rank == 1 ? Resources.StringTable.CachedString2703() : Resources.StringTable.CachedString2702();
            var elementType=field.ResolvedType;
            if(weightedAsDouble && typeof(Measurements3.IWeighted).IsAssignableFrom(elementType)) {elementType = typeof(double);}
var method = factoryType.GetMethod(methodName).MakeGenericMethod(elementType.IsByRef?elementType.GetElementType():elementType);
            var factory = System.Linq.Expressions.Expression.Parameter(typeof(App.Queries.IListFactory), Resources.StringTable.CachedString2692());
            var value = System.Linq.Expressions.Expression.Parameter(typeof(object), Resources.StringTable.CachedString2705());
            var index = System.Linq.Expressions.Expression.Parameter(typeof(int), Resources.StringTable.CachedString2693());
            var parameters = new[] {factory,value,index };
            var arguments = new System.Linq.Expressions.Expression[] {index, System.Linq.Expressions.Expression.Convert(value, method.GetParameters()[1].ParameterType)};
            var call = System.Linq.Expressions.Expression.Call(System.Linq.Expressions.Expression.Convert(factory, factoryType), method, arguments);
            return System.Linq.Expressions.Expression.Lambda<Func<App.Queries.IListFactory, object, int, bool>>(call, parameters).Compile();
        }
        /// <summary>
        /// Only the inner exception's message is logged when one exists, so the outer message is
        /// lost in that case.
        /// </summary>
        public static void LogException(Exception exception, string message = "") {if(exception.InnerException!=null) message+=exception.InnerException.Message;else message+=exception.Message;Diagnostics.Logger.LogError(message);}
        /// <summary>
        /// At most the first two stack lines containing the marker text are kept. Each is trimmed
        /// and its first two characters are dropped before being appended.
        /// </summary>
        public static void LogExceptionSummary(Exception exception) {var message=Resources.StringTable.CachedString2706();if(exception.InnerException!=null) message+=exception.InnerException.Message;else message+=exception.Message;var frames=exception.StackTrace.Split('\n').Where(line=>line.Contains(Resources.StringTable.CachedString5003())).Take(2).ToList();if(frames.Count>0)message=message+Resources.StringTable.CachedString2707()+frames[0].Trim().Substring(2);if(frames.Count>1)message=message+Resources.StringTable.CachedString2708()+frames[1].Trim().Substring(2);message+=Resources.StringTable.CachedString2709();Diagnostics.Logger.LogError(message);}
        public static bool SaveDocument(App.Contracts3.Command command) {if(command==null) {Diagnostics.Logger.LogError(Resources.StringTable.CachedString2710());return false;}
// The command's namespace must have exactly three dot-separated parts. The third part becomes the
// JSON file name.
var segments=command.GetType().Namespace.Split('.');if(segments.Length!=3) {Diagnostics.Logger.LogError(Resources.StringTable.CachedString2711());return false;}
var name=segments[2];var filePath=System.IO.Path.Combine(Resources.StringTable.CachedString2712(),name+Resources.StringTable.CachedString2388());System.IO.File.WriteAllText(filePath,App.Serialization.BsonExtensions.ToJsonString(command));return true;}
        /// <summary>
        /// Registration is refused when the suffix equals the reference empty text.
        /// </summary>
        public static bool RegisterAttachment(string suffix) {if(suffix==Resources.StringTable.Text010()) {Diagnostics.Logger.LogWarning(Resources.StringTable.CachedString2713());return false;}
Diagnostics.Logger.LogRecord(new App.Queries.FormatOptions2{Code=Resources.StringTable.CachedString2714()+suffix,Suffix=suffix});return true;}
        /// <summary>
        /// The in-memory value is always overwritten. The log file is rewritten in the background
        /// only when the value differs from the stored one, so repeating the same value costs no
        /// file rewrite. Blank source or key is ignored.
        /// </summary>
        public static void SaveSetting(string source, string key, string value) {if(string.IsNullOrWhiteSpace(source)||string.IsNullOrWhiteSpace(key))return;bool changed=true;lock(SessionLog.syncRoot) {if(SessionLog.settings.TryGetValue(key,out var current)&&value==current)changed=false;SessionLog.settings[key]=value;}
if(changed)System.Threading.Tasks.Task.Run(()=>PersistSetting(source,key,value));}
        /// <summary>
        /// This rewrites the whole log so that every record whose Label equals key gets value as
        /// its Notes. It holds syncRoot for the full read and rewrite, so no queued record write
        /// can interleave with it. Any failure is swallowed, and the setting stays only in memory.
        /// </summary>
        private static void PersistSetting(string source, string key, string value) {lock(syncRoot) {try{var stream=GetLogStream(source);stream.Position=0;List<string>lines=new List<string>();using(var reader=new StreamReader(stream,System.Text.Encoding.UTF8,true,4096,true)) {while(!reader.EndOfStream) {lines.Add(reader.ReadLine());}
}
var records=lines.Select(text=>App.Serialization.BsonExtensions.ParseJson(text)as App.Contracts3.DocumentRecord).ToList();foreach(var record in records) {if(record!=null) {if(record.Label==key)record.Notes=value;}
}
// The rewritten text can be shorter than before. SetLength cuts the file at the writer's final
// position, so no stale bytes from the old content stay after the last line.
lines=records.Select(entry=>App.Serialization.BsonExtensions.ToJsonString(entry)).ToList();stream.Position=0;using(var writer=new System.IO.StreamWriter(stream,System.Text.Encoding.UTF8,4096,true)) {foreach(var line in lines) {writer.WriteLine(line);}
writer.Flush();stream.SetLength(stream.Position);}
}
catch(System.Exception) {}
}
}
        public static void SetSkipPersistence(bool skip) => skipPersistence=skip;
    }
}
