/*
 * Compares two object graphs with CompareNetObjects and turns the raw differences into filtered,
 * described trace entries. GetDifferences is the core: it configures a CompareLogic from a cloned
 * query, then passes each difference through depth, path, export-hook, collection-name, tag and
 * numeric-tolerance filters before yielding an entry. BuildComparisonEntry, GroupDifferences and
 * IsDeepEqual wrap it, and SplitIntoColumns turns grouped differences into parallel lists. Other
 * helpers merge two snapshots, discover compatible comparison methods by reflection, and convert
 * an entity to a report label.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using KellermanSoftware.CompareNetObjects;
using KellermanSoftware.CompareNetObjects.TypeComparers;
using App.Contracts3;
using App.Metrics2;
using Resources;

namespace Diffing{
	public static class ComparisonExtensions{
		/// <summary>
		/// Cache filled on the first GetComparisonMethods call and returned as the same list
		/// instance afterwards.
		/// </summary>
		private static List<MethodBase> comparisonMethods;
		
		public static List<MethodBase> GetComparisonMethods(){
			//-----FROM CACHE
			if(comparisonMethods!=null){
				return comparisonMethods;
			}
			//-----CREATE IT
			List<MethodBase> methodsAcceptingClassTracker=new List<MethodBase>();
			//1)Get all public methods with the expected suffix declared outside this module
			var extensionMethods=Diagnostics.Cloner.GetAllPublicStaticMethods().Where(c=>c.IsPublic).Where(c=>c.Name.EndsWith(StringTable.MethodNameSuffix())).Where(c=>c.DeclaringType.Module.Name!=typeof(ComparisonExtensions).Module.Name).ToList();
			//2)Filter those methods that have a TraceSettings parameter
			foreach(var method in extensionMethods){
				var parameters=method.GetParameters();
				// A method is kept only if its name ends with the configured suffix, it is
				// declared in another module, it has at least three parameters, its first two
				// parameter types are assignable to IEnumerable, and exactly one parameter is a
				// TraceSettings.
				if(parameters.Length<3){ //methods must have at least 3 parameters: original object, new object and settings.
					continue;
				}
				if((!typeof(IEnumerable).IsAssignableFrom(parameters[0].ParameterType)||!typeof(IEnumerable).IsAssignableFrom(parameters[1].ParameterType))){ //Either the original or the modified parameter doesn't implement IEnumerable 
					continue;
				}
				try{
					// Single throws when no parameter or more than one parameter matches, so the
					// catch rejects both cases.
					var trackerParameter=parameters.Single(c=>typeof(TraceSettings).IsAssignableFrom(c.ParameterType));
				}catch(Exception){ //Not exactly one parameter is a TraceSettings
					continue;
				}
				methodsAcceptingClassTracker.Add(method);
			}
			comparisonMethods=methodsAcceptingClassTracker;
			return methodsAcceptingClassTracker;
		}
		public static TraceSnapshot MergeComparisonSets(this TraceSnapshot first, TraceSnapshot second){
		// A null side returns the other snapshot unchanged, so two nulls give null.
		if(first==null)return second;
		if(second==null)return first;
		// When the first list is null, the second list (or a new empty list) is reused as is;
		// otherwise both are concatenated into a new list. The same rule applies to every
		// collection below.
		IEnumerable<object> events=first.Events==null?second.Events??new List<object>():first.Events.Concat(second.Events??new List<object>()).ToList();
		IEnumerable<object> attributes=first.Attributes==null?second.Attributes??new List<object>():first.Attributes.Concat(second.Attributes??new List<object>()).ToList();
		IEnumerable<object> links=first.Links==null?second.Links??new List<object>():first.Links.Concat(second.Links??new List<object>()).ToList();
		// Options come only from the first snapshot; the second snapshot's options are dropped.
		var options=first?.Options??new TraceSettings();
		IEnumerable<TraceNode> nodes=first.Nodes==null?second.Nodes??new List<TraceNode>():first.Nodes.Concat(second.Nodes??new List<TraceNode>()).ToList();
		IEnumerable<object> tags=first.Tags==null?second.Tags??new List<object>():first.Tags.Concat(second.Tags??new List<object>()).ToList();
		return new TraceSnapshot(events,attributes,links,options,nodes,tags);
		}
		public static Dictionary<string,Tuple<object,object>> GroupDifferences(this object original, object modified, DefaultQuery options=null){
		var entry=original.BuildComparisonEntry(modified, options);
		if(entry==null)return new Dictionary<string,Tuple<object,object>>();
		// Children are grouped by Text and only the first entry of each group is kept, so
		// duplicate texts collapse to one pair of values.
		var differences=entry.Children.GroupBy(c=>c.Text).ToDictionary(c=>c.Key,c=>{var firstDifference=c.ToList().FirstOrDefault();return new Tuple<object,object>(firstDifference.Data,firstDifference.Extra);});
		return differences;
		}
		public static bool IsDeepEqual(this object original, object modified, QueryConfig options=null){
			// Reference equality, which also covers two nulls, short-circuits before any
			// comparison.
			if(original==modified)return true;
			if(original==null||modified==null)return false;
			if(original.GetType()!=modified.GetType())return false;
			var differences=original.GetDifferences(modified, options);
			// GetDifferences is a lazy iterator, so Any stops the comparison work after the first
			// difference that survives all filters.
			return!differences.Any();
		}
	public static TripleHolder<List<string>,List<object>,List<object>> SplitIntoColumns(this Dictionary<string,Tuple<object,object>> differences){
		var retv=new TripleHolder<List<string>,List<object>,List<object>>();
			var names=new List<string>();
			var originalValues=new List<object>();
			var modifiedValues=new List<object>();
			retv.First = names;
			retv.Second = originalValues;
			retv.Third = modifiedValues;
		// A null input still returns the three empty lists, never null members.
		if(differences==null)return retv;
		// The three lists are filled in the dictionary's enumeration order, so index i in each
		// list describes the same difference.
		foreach(var difference in differences){
			names.Add(difference.Key);
			originalValues.Add(difference.Value.Item1);
			modifiedValues.Add(difference.Value.Item2);
		}
			retv.First = names;
			retv.Second = originalValues;
			retv.Third = modifiedValues;
		return retv;
	}

	public static bool ExceedsTolerance(this object original,object modified,string path=null,QueryConfig options=null){ //CheckToleranceUsingUserPreferences
		options=options??new DefaultQuery();
		// Maps the query onto the detailed overload: Triggers become precisions, Weight the max
		// difference, Steps the limits and MaxDepth the decimals.
		return ExceedsTolerance(original,modified,path,options.Triggers,options.Weight,options.Steps,options.MaxDepth);
	}
	public static bool ExceedsTolerance(this object original,object modified,string path,HashSet<PrecisionOptions> precisions=null,double maxDifference=double.MinValue,HashSet<LimitOptions> limits=null,int decimals=int.MaxValue){ //CheckMaxConfiguredDifference
		// double.MinValue and int.MaxValue act as "not configured" markers; with nothing
		// configured the method falls through and reports true.
		if(maxDifference!=double.MinValue||decimals!=int.MaxValue || (precisions!=null&&precisions.Any()) || limits!=null && limits.Any()){ //If some configuration to evaluate the max deviation or precision, then compute comparison
			// Any non-numeric or null value counts as exceeding, so it is always reported as a
			// difference.
			if(original!=null&&Diagnostics.Cloner.IsNumericType(original.GetType(),false)&&modified!=null&&Diagnostics.Cloner.IsNumericType(modified.GetType(),false)){ //Only numbers can be checked using configured tolerances
				if(maxDifference!=double.MinValue||(precisions!=null&&precisions.Any())){ //Check double configured max difference
					var configuredDifference=Diagnostics.Cloner.GetMaxDifference(precisions,maxDifference,path,false);
					// When the resolved limit is set, this check decides the result and the
					// rounding check is never reached. For example, with a resolved limit of 0.5,
					// values 1.2 and 1.5 differ by about 0.3 and return false.
					if(configuredDifference!=double.MinValue){
						var originalValue=double.Parse(original.ToString());
						var modifiedValue=double.Parse(modified.ToString());
						var difference=Math.Abs(originalValue-modifiedValue);
						return difference>configuredDifference;
					}
				}
				if(decimals!=int.MaxValue||(limits!=null&&limits.Any())){ //Check precision (decimal rounding)
					var precision=Diagnostics.Cloner.GetPrecision(limits,decimals,path);
					// Values that are equal after RoundTo to the resolved precision are treated as
					// within tolerance.
					if(precision!=int.MaxValue){
						var originalRounded=Diagnostics.Cloner.RoundTo(double.Parse(original.ToString()),precision);
						var modifiedRounded=Diagnostics.Cloner.RoundTo(double.Parse(modified.ToString()),precision);
						return originalRounded!=modifiedRounded;
					}
				}
			}else{
				return true;
			}
		}
		return true;
	}
	public static TraceNode BuildComparisonEntry(this object original, object modified, QueryConfig options=null){
		var entry=new TraceNode{Key=original,Value=modified};
		// With both sides null no comparison runs and the entry has no children.
		if(original==null&&modified==null)return entry;
		// AddRange enumerates the lazy GetDifferences iterator fully here.
		entry.Children.AddRange(original.GetDifferences(modified, options));
		return entry;
	}
	private static IEnumerable<TraceEntry> GetDifferences(this object original,object modified,QueryConfig options=null) { //CompareObjects
		var results=new List<TraceEntry>();
		// Options are deep-cloned so that adding the extra tag below does not change the caller's
		// object.
		QueryConfig settings=options!=null?Diagnostics.Cloner.DeepClone<QueryConfig>(options):new DefaultQuery();
		if(settings.IncludedTags==null)settings.IncludedTags=new List<string>();
		if(!settings.IncludedTags.Contains(StringTable.Text255())){
			settings.IncludedTags.Add(StringTable.Text255());
		}
		var compareLogic=new CompareLogic();
		// PageIndex is the maximum number of differences the library collects; reaching it exactly
		// triggers the warning below.
		compareLogic.Config.MaxDifferences = settings.PageIndex;
		compareLogic.Config.TypesToIgnore.Add(typeof(LabelledItem));
		compareLogic.Config.TypesToIgnore.Add(typeof(TraceLabel));
		compareLogic.Config.TypesToIgnore.AddRange(settings.EntityTypes);
		compareLogic.Config.MembersToIgnore = settings.IncludedTags;
		compareLogic.Config.CompareStaticFields = false;
		compareLogic.Config.CompareStaticProperties = false;
		compareLogic.Config.DoublePrecision = 0;
		compareLogic.Config.DecimalPrecision = 0;
		compareLogic.Config.CustomComparers.Add(new EnumerableComparer(RootComparerFactory.GetRootComparer()));
		compareLogic.Config.CustomComparers.Add(new DictionaryComparer(RootComparerFactory.GetRootComparer()));
		compareLogic.Config.CustomComparers.Add(new ObjectArrayComparer(RootComparerFactory.GetRootComparer()));
		var comparison = compareLogic.Compare(original,modified);
		if(comparison.Differences.Count==settings.PageIndex)Diagnostics.Logger.LogWarning(StringTable.MaxDifferencesReachedMessage());
		// The modified object's type is preferred, so a null original still yields a type prefix.
		var typeName=modified!=null?modified.GetType().FullName:original.GetType().FullName;
		foreach(var difference in comparison.Differences) {
			var propertyName=difference.PropertyName;
			var fullPath= typeName+StringTable.Text166()+propertyName;
			var finalPath=propertyName;
			if(settings.PageSize!=int.MaxValue&&settings.PageSize>=0){ //Limit the maximum nesting level
				// Paths with PageSize or more dots are dropped; with PageSize 2, "A.B.C" is
				// skipped and "A.B" is kept.
				if(propertyName.Count(c=>c=='.')>=settings.PageSize)continue;
			}
			if(settings.SearchFields!=null&&settings.SearchFields.Any(c=>fullPath.StartsWith(c)))continue;
			var normalizedPath=RemoveIndexes(fullPath);
			object exportResult=null;
			// The export hook receives the caller's original options, not the cloned settings.
			var invokeArguments=new object[]{difference.ParentObject2,fullPath,options};
			// When the hook method exists on the first parent object, it alone decides the
			// outcome: an entry under the alias when active, otherwise nothing, and the remaining
			// filters are skipped in both cases.
			if(Diagnostics.Logger.TryInvoke(difference.ParentObject1,StringTable.ExportOptionsMethodName(),invokeArguments,out exportResult)){
				var exportOptions=exportResult as ExportOptions;
				if(exportOptions!=null&&exportOptions.IsActive){
					var exportEntry=CreateEntry(original,modified,exportOptions.Alias,difference.Object1,difference.Object2,fullPath);
					results.Add(exportEntry);
					yield return exportEntry;
				}
				continue;
			}
			if(propertyName.Contains(StringTable.GetCachedText432())&&propertyName.Contains(StringTable.Text029())){//object with index
				var prefixLength=typeName.Length+StringTable.Text166().Length;
				// The collection name is the text between the first '[' after the type prefix and
				// the following ']'.
				var openIndex=fullPath.IndexOf('[',prefixLength)+1;
				var closeIndex=fullPath.IndexOf(']',openIndex);var indexLength=closeIndex-openIndex;
				var collectionName=fullPath.Substring(openIndex,indexLength);
				// Removes the single character just before the '[' of that index.
				fullPath=fullPath.Remove(openIndex-2,1);
				var typeLength=Math.Min(prefixLength,openIndex-2);
				fullPath=fullPath.Substring(0,typeLength)+fullPath.Substring(typeLength).Replace(StringTable.OpenBracket(),StringTable.Text010());
				// Only one entry per rewritten path is yielded; results exists for this duplicate
				// check.
				if(results.Any(c=>c.Category==fullPath))continue;
				if(original is DefaultEntity||modified is DefaultEntity){
					propertyName=collectionName;normalizedPath=propertyName; finalPath=propertyName;
				}else{
					finalPath= collectionName+StringTable.IndexedPathSuffix();
					// Collections whose name equals or pattern-matches any RequiredTags value are
					// skipped.
					if(settings.RequiredTags!= null&&settings.RequiredTags.Any(c=>c==collectionName ||Diagnostics.Cloner.MatchesPattern(collectionName,c))){
						continue;
					}
					if(settings.ForbiddenTags!=null&&settings.ForbiddenTags.Any()){
						// A non-empty ForbiddenTags list keeps only collections whose name matches
						// one of its values.
						if(!settings.ForbiddenTags.Any(c=>c==collectionName||Diagnostics.Cloner.MatchesPattern(collectionName,c))){
							continue;
						}
					}
				}
			}
			// IncludedTags, which now always holds the tag added above, removes paths that end
			// with or member-match any tag.
			if(settings.IncludedTags!=null&&settings.IncludedTags.Any(c=>normalizedPath.EndsWith(c)||MatchesMemberPath(normalizedPath,c))){
				continue;
			}
			if(settings.ExcludedTags!=null&&settings.ExcludedTags.Any()){
				// A non-empty ExcludedTags list keeps only paths that match one of its values,
				// either by suffix, member path, or a property-name prefix.
				if(!settings.ExcludedTags.Any(c=>normalizedPath.EndsWith(c) ||MatchesMemberPath(normalizedPath,c) || propertyName.StartsWith(c+StringTable.Text166()))){
					continue;
				} 
			}
			// Tolerance is checked on the index-free path, so per-path settings apply to every
			// element of a collection.
			var exceeds=ExceedsTolerance(difference.Object1,difference.Object2,normalizedPath,settings);
			if(!exceeds)continue;
			var result=CreateEntry(original,modified,finalPath, difference.Object1,difference.Object2, fullPath);  
			results.Add(result);
			yield return result;
		}
	}
		private static TraceEntry CreateEntry(this object original, object modified,string name, object oldValue,object newValue,string path,string title=null){
			// Only a blank title is replaced by a generated description that includes the
			// reference name but not the type or id.
			title=string.IsNullOrWhiteSpace(title)?DescribeUntrackedChange(original, modified,name,oldValue,newValue,true,false,false):title;
			var entry=new TraceEntry {Name=name,Title=title,Data2=oldValue, Payload=newValue, Category=path};
			return entry;
		}
		private static string DescribeUntrackedChange(this object original,object modified,string propertyPath,object oldValue,object newValue,bool includeReference=true,bool includeType=false,bool includeId=false) { 
			// Strings implement IEnumerable, so two non-null string values also take this
			// collection branch.
			if (oldValue is IEnumerable && newValue is IEnumerable)
				return StringTable.UntrackedCollectionPrefix()+propertyPath + StringTable.UntrackedCollectionSeparator()+original.GetType().FullName+StringTable.UntrackedSuffix();
			var type = oldValue?.GetType()??newValue?.GetType()??typeof(object);
			var header=StringTable.Text010();
			if(includeReference||includeType) {
				var existsReferenceInfo=false;
				header=original is DefaultEntity ? StringTable.DefaultEntityHeader() : StringTable.OtherParentHeader();
				if(includeReference) {
					var originalName= (original as IEntity)?.Name;
					var modifiedName=(modified as IEntity)?.Name;
					// The name is added only when both sides are entities with the same non-blank
					// name.
					if(!string.IsNullOrWhiteSpace(originalName)&&originalName==modifiedName){
						header+=StringTable.ReferencePrefix() + originalName + StringTable.ReferenceSuffix();
						existsReferenceInfo=true;
					}
				}
				if(includeType&&!(original is DefaultEntity)){
					header+=StringTable.TypePrefix() + original.GetType().FullName + StringTable.ReferenceSuffix();
					existsReferenceInfo=true;
				}
				if(includeId) {
					var originalId= (original as IEntity)?.Id;
					var modifiedId = (modified as IEntity)?.Id;
					if(originalId.HasValue&&originalId==modifiedId){
						header+=string.Format(StringTable.IdFormat(),StringTable.Text255(),originalId);
						existsReferenceInfo=true;
					}
				}
				header+=StringTable.HeaderClose();
				// When nothing identifying was appended, the header is discarded so the text
				// carries no empty parent header.
				if(!existsReferenceInfo)header=StringTable.Text010();
			}
			// Value types and strings get removed, added or changed wording depending on which
			// side is null; anything else gets the generic untracked text.
			if(type.IsPrimitive||type==typeof(string)||type.IsValueType){
				if (oldValue != null && newValue == null)
				{
					return string.Format(StringTable.RemovedPropertyFormat(), header, propertyPath, oldValue);
				}
				else if (oldValue == null && newValue != null)
				{
					return string.Format(StringTable.AddedPropertyFormat(), header, propertyPath, newValue);
				}
				return string.Format(StringTable.ChangedPropertyFormat(), header, propertyPath, oldValue, newValue);
			}
			return header + StringTable.UntrackedPropertyPrefix() + propertyPath + StringTable.UntrackedSuffix();
		}
		private static string RemoveIndexes(this string path){
				return Regex.Replace(path, StringTable.IndexPattern(),string.Empty);
		}
		private static bool MatchesMemberPath(this string path, string member){
			if(string.IsNullOrWhiteSpace(path)||string.IsNullOrWhiteSpace(member))return false;
			// The member is prefixed unless it already starts with the expected marker, before
			// pattern matching against the path.
			if(!member.StartsWith(StringTable.Text188()))member = StringTable.Text313()+ member;
			return Diagnostics.Cloner.MatchesPattern(path,member);
		}
		public static TraceLabel ToReport(this IEntity entity){
			if(entity==null){
				// A null entity is logged as an error and yields null instead of a report.
				Diagnostics.Logger.LogError(StringTable.NullEntityMessage());return null;
			}
			var report=Diagnostics.Cloner.ConvertTo<TraceLabel>(entity,null);
			return report;
		}
	}
}
