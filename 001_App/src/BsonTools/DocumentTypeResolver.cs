/*
 * Builds a registry of document transforms, and turns the type field of a BSON document into a
 * readable type name. RegisterAttributedHandlers scans loaded assemblies for types that carry
 * RevisionAttribute or VersionAttribute. It fills the shared StoreRegistry.NestedEntries map,
 * keyed first by a two-number string and then by each method's TagAttribute description.
 * ResolveDocumentType reads the document's type field; for a generic marker it calls
 * BuildGenericTypeName, which uses the recursive GetBaseTypeName to strip assembly parts and arity
 * ticks from JSON-encoded type names. FindMethodNames stands apart and lists signatures of public
 * static methods, filtered by name and declaring-type suffix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Annotations;
using Diagnostics;
using Model.Transforms;
using MongoDB.Bson;
using Resources;

namespace BsonTools;

public static class DocumentTypeResolver
{
	/// <summary>
	/// Writes go into the shared map without locking. A later method with the same tag description
	/// under the same key overwrites an earlier one, so the order of assemblies and types decides
	/// which handler stays.
	/// </summary>
	public static void RegisterAttributedHandlers(string directory = "")
	{
		if (string.IsNullOrEmpty(directory))
		{
			directory = Cloner.GetBaseDirectory();
		}
		List<Assembly> assemblies = Logger.LoadAssemblies(directory, StringTable.Text010(), true, false);
		foreach (Assembly item in assemblies)
		{
			Type[] types = item.GetTypes();
			foreach (Type type in types)
			{
				RevisionAttribute revisionAttribute = type.GetCustomAttribute<RevisionAttribute>();
				if (revisionAttribute != null)
				{
					// The key is Low, the Text166 separator, then High. For example, Low 2 and
					// High 5 give "2", the separator, then "5", so types with equal numbers share
					// one inner map.
					string key = revisionAttribute.Low.ToString() + StringTable.Text166() + revisionAttribute.High.ToString();
					if (!StoreRegistry.NestedEntries.ContainsKey(key))
					{
						StoreRegistry.NestedEntries[key] = new Dictionary<string, MapTransform>();
					}
					foreach (MethodInfo method in type.GetMethods(BindingFlags.Static | BindingFlags.Public))
					{
						foreach (TagAttribute tagAttribute in method.GetCustomAttributes<TagAttribute>())
						{
							// Each tagged public static method must match the MapTransform
							// signature, or CreateDelegate throws. A method with several tags is
							// stored once per description.
							StoreRegistry.NestedEntries[key][tagAttribute.Description] = Delegate.CreateDelegate(typeof(MapTransform), method) as MapTransform;
						}
					}
				}
				// A type with both attributes is registered a second time, under the Major/Minor
				// key, in the same way.
				VersionAttribute versionAttribute = type.GetCustomAttribute<VersionAttribute>();
				if (versionAttribute != null)
				{
					string versionKey = versionAttribute.Major.ToString() + StringTable.Text166() + versionAttribute.Minor.ToString();
					if (!StoreRegistry.NestedEntries.ContainsKey(versionKey))
					{
						StoreRegistry.NestedEntries[versionKey] = new Dictionary<string, MapTransform>();
					}
					Dictionary<string, MapTransform> dictionary = StoreRegistry.NestedEntries[versionKey];
					foreach (MethodInfo versionMethod in type.GetMethods(BindingFlags.Static | BindingFlags.Public))
					{
						foreach (TagAttribute versionTagAttribute in versionMethod.GetCustomAttributes<TagAttribute>())
						{
							dictionary[versionTagAttribute.Description] = Delegate.CreateDelegate(typeof(MapTransform), versionMethod) as MapTransform;
						}
					}
				}
			}
		}
	}

	public static List<string> FindMethodNames(string typeSuffix, string methodName = "")
	{
		if (methodName == StringTable.Text010())
		{
			methodName = StringTable.CachedString1026();
		}
		return Cloner.GetAllPublicStaticMethods()
			.Where(method => method.Name == methodName && method.DeclaringType.FullName.EndsWith(typeSuffix))
			.Select(method => ResourceLoader.GetSignatureName(method))
			.ToList();
	}

	public static string ResolveDocumentType(BsonDocument document)
	{
		if (!document.Contains(StringTable.TypeKey()))
		{
			return StringTable.MissingTypeName();
		}
		string asString = document[StringTable.TypeKey()].AsString;
		if (asString == StringTable.GetCachedText425())
		{
			return BuildGenericTypeName(document);
		}
		if (asString == StringTable.QualifiedTypeMarker())
		{
			// Keeps the text before the first comma, so "Ns.Widget, Asm" gives "Ns.Widget"; the
			// field must hold a string or AsString throws.
			return document[StringTable.Text117()].AsString.Split(',').First();
		}
		return asString;
	}

	/// <summary>
	/// Returns null when the definition, suffix or arguments field is absent. Otherwise it returns
	/// base name, optional suffix, Text237, the joined argument names and Text239.
	/// </summary>
	private static string BuildGenericTypeName(BsonDocument document)
	{
		BsonValue definition = document.GetValue(StringTable.GenericDefinitionKey(), null);
		BsonValue suffix = document.GetValue(StringTable.GenericSuffixKey(), null);
		BsonArray arguments = document.GetValue(StringTable.GenericArgumentsKey(), null) as BsonArray;
		if (!((definition == null) || (suffix == null) || (arguments == null)))
		{
			string suffixText = suffix.ToString();
			// A suffix equal to CachedString1026 is replaced by Text010; any other suffix gets the
			// Text166 separator in front.
			suffixText = ((!(suffixText == StringTable.CachedString1026())) ? (StringTable.Text166() + suffixText) : StringTable.Text010());
			string baseName = GetBaseTypeName(definition.AsString);
			string argumentText = StringTable.Text010();
			List<string> list = arguments.Select(argument => GetBaseTypeName(argument.AsString)).ToList();
			// Aggregate throws on an empty sequence, so the join runs only when there is at least
			// one argument.
			if (list.Count > 0)
			{
				argumentText = list.Aggregate((left, right) => left + StringTable.Text238() + right);
			}
			return baseName + suffixText + StringTable.Text237() + argumentText + StringTable.Text239();
		}
		return null;
	}

	/// <summary>
	/// Parses a JSON type descriptor, takes its Text117 name up to the first comma, and cuts it at
	/// the arity backtick, so "Gen.Map`2" becomes "Gen.Map". Unparsable input gives Text010.
	/// </summary>
	private static string GetBaseTypeName(string json)
	{
		string text;
		if (BsonDocument.TryParse(json, out var result))
		{
			BsonValue bsonValue = result[StringTable.Text117()];
			if (bsonValue == null)
			{
				return StringTable.Text010();
			}
			text = bsonValue.ToString();
			int commaIndex = text.IndexOf(',');
			if (commaIndex > 0)
			{
				text = text.Substring(0, commaIndex);
			}
		}
		else
		{
			return StringTable.Text010();
		}
		int tickIndex = text.IndexOf('`');
		if (tickIndex < 0)
		{
			return text;
		}
		text = text.Substring(0, tickIndex);
		// Type arguments are read only for names that had a backtick. Each argument's string form
		// is parsed again, so nested generics recurse to any depth, joined with Text238 between
		// Text242 and Text243.
		if (!result.Contains(StringTable.TypeArgumentsKey()))
		{
			return text;
		}
		if (!(result[StringTable.TypeArgumentsKey()] is BsonArray typeArguments))
		{
			return text;
		}
		string argumentText = typeArguments.Select(argument => GetBaseTypeName(argument.ToString())).Aggregate((left, right) => left + StringTable.Text238() + right);
		return text + StringTable.Text242() + argumentText + StringTable.Text243();
	}
}
