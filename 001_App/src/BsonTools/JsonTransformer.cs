/*
 * Applies a chain of stored transforms to a BSON document and logs a record when the document
 * changes or a storage step fails. TransformJson is the string entry point: it parses the JSON,
 * calls TransformDocument and serializes the result, falling back to the input text.
 * TransformDocument expands the identifier into a list and runs each bundle's ResolveDocument in
 * order under a shared lock. Each step's output feeds the next, and DocumentTypeResolver reports
 * the type before and after.
 */
using System;
using System.Collections.Generic;
using Annotations;
using App.Attachments;
using Diagnostics;
using Model.Transforms;
using MongoDB.Bson;
using Resources;

namespace BsonTools;

public static class JsonTransformer
{
	/// <summary>
	/// Serializes the bundle loop across threads, so only one transform chain runs at a time.
	/// </summary>
	private static object syncRoot = new object();

	public static string TransformJson(string json)
	{
		if (BsonDocument.TryParse(json, out var result))
		{
			BsonDocument bsonDocument = result.TransformDocument(StringTable.Text010());
			if (bsonDocument != null)
			{
				return bsonDocument.ToJson();
			}
			return json;
		}
		Logger.LogError(StringTable.InvalidJsonMessage());
		return json;
	}

	public static BsonDocument TransformDocument(this BsonDocument document, string identifier = "")
	{
		if ((document == null) || (document.Contains(StringTable.TypeKey()) && document[StringTable.TypeKey()].ToString() == StringTable.SkippedTypeName()))
		{
			return null;
		}
		if (identifier == StringTable.Text010())
		{
			identifier = ResourceLoader.GetIdentifier(document);
		}
		string typeName = DocumentTypeResolver.ResolveDocumentType(document);
		string errorMessage = null;
		bool changed = false;
		List<string> list = ResourceLoader.ExpandRange(identifier);
		lock (syncRoot)
		{
			for (int i = 0; i < list.Count; i++)
			{
				BsonDocument bsonDocument = null;
				try
				{
					RecordStore store = ResourceLoader.GetBundle(list[i]);
					if (store != null)
					{
						bsonDocument = BsonDocumentExtensions.ResolveDocument(document, store);
					}
				}
				catch (StorageException ex)
				{
					// Only the last storage failure's message is kept. It replaces the composed
					// log message and leaves the resolved type name null.
					Logger.LogError(ex.Message);
					errorMessage = ex.Message;
					bsonDocument = null;
				}
				catch (Exception ex2)
				{
					// Other exceptions are logged but leave errorMessage unset, so the loop goes
					// on with the current document.
					Logger.LogError(ex2, StringTable.TransformFailedMessage());
				}
				if (bsonDocument != null && document != bsonDocument)
				{
					changed = true;
					document = bsonDocument;
				}
			}
		}
		if (changed || errorMessage != null)
		{
			string resolvedTypeName = ((errorMessage != null) ? null : DocumentTypeResolver.ResolveDocumentType(document));
			string callStack = Cloner.GetCallStack();
			string value = (string.IsNullOrWhiteSpace(identifier) ? StringTable.MissingIdentifierText() : identifier);
			string message = errorMessage ?? (typeName + StringTable.TransformMessagePart1() + value + StringTable.TransformMessagePart2() + resolvedTypeName + StringTable.TransformMessagePart3() + callStack + StringTable.Text239());
			Logger.LogRecord(new ExportSettings
			{
				Title = typeName,
				Subtitle = resolvedTypeName,
				Caption = value,
				Footer = callStack,
				Code = message,
				Name3 = StringTable.TransformRecordName()
			});
		}
		return document;
	}
}
