/*
 * Rewrites a BSON document by passing it through a chain of data bundles, one for each entry of a
 * version list, and logs a trace record when any bundle changed the document or raised a
 * validation error. RewriteJson is the text wrapper around this. RewriteDocument loads and applies
 * each bundle in list order under a shared lock, and each changed result becomes the input to the
 * next bundle.
 */
using System;
using System.Collections.Generic;
using MongoDB.Bson;
using Annotations;
using DataStores;
using Contouring.Text;

namespace BsonTypeResolution
{
    public static class DocumentRewriter
    {
        /// <summary>
        /// Hands back the caller's own text, not a reserialized copy, both when parsing fails and
        /// when the rewrite returns null for a skipped document.
        /// </summary>
        public static string RewriteJson(string bSet)
        {
            if (BsonDocument.TryParse(bSet, out BsonDocument b1))
            {
                BsonDocument bResult = b1.RewriteDocument();
                if (bResult != null)
                    return bResult.ToJson();
                return bSet;
            }
            Diagnostics.Logger.LogError(StringTable.ParseFailedMessage());
            return bSet;
        }

        /// <summary>
        /// Shared by every call, so no two threads run the bundle loop at the same time.
        /// </summary>
        private static object syncRoot = new object();

        public static BsonDocument RewriteDocument(this BsonDocument b, string designatedWinArg = "")
        {
            if (b == null) return null;

            // Documents of the skip kind are not touched and give null, which RewriteJson turns
            // back into the original text.
            if (b.Contains(StringTable.KindKey()) && b[StringTable.KindKey()].ToString() == StringTable.SkipKindName()) return null;

            // The default argument value is replaced by the name read from the document itself.
            if (designatedWinArg == StringTable.GetString0()) designatedWinArg = BundleLoader.ReadNameOrEmpty(b);

            // Taken before any bundle runs, so the trace can show the name both before and after
            // the rewrite.
            string mName0 = TraceNaming.ResolveDocumentName(b); //処理対象ワード  
            string errorMessage = null;
            bool isL1 = false;

            List<string> versions = BundleLoader.BuildVersionList(designatedWinArg); //順番に処理

            lock (syncRoot)
            {
                // With versions [A, B], B is applied to A's output if A changed the document, and
                // to the original document otherwise.
                for (int ikind = 0; ikind < versions.Count; ikind++)
                {
                    BsonDocument bTemp = null;
                    try
                    {
                        DataBundle d = BundleLoader.LoadBundle(versions[ikind]);
                        if (d != null) bTemp = BsonDocumentExtensions.ApplyBundle(b, d);
                    }
                    catch (ValidationException k)
                    {
                        Diagnostics.Logger.LogError(k.Message);
                        errorMessage = k.Message;
                        // Only the last validation message is kept, and the document from before
                        // this bundle carries on to the next one.
                        bTemp = null;
                    }
                    catch (Exception e)
                    {
                        // Other exceptions are only logged, so on their own they never lead to a
                        // trace record.
                        Diagnostics.Logger.LogError(e, StringTable.RewriteErrorContext());
                    }

                    // This is a reference comparison, so a bundle that returns the same instance
                    // does not count as a change.
                    if (bTemp != null && b != bTemp)
                    {
                        isL1 = true;
                        b = bTemp;
                    }
                }
            }
            if (isL1 || errorMessage != null)
            {
                // After a validation error the new name stays null, because the summary is then
                // just the error message.
                string lg01 = errorMessage != null ? null : TraceNaming.ResolveDocumentName(b);
                string gwA = Diagnostics2.Cloner.GetHostVersion();
                string filterItem0 = string.IsNullOrWhiteSpace(designatedWinArg) ? StringTable.DefaultVersionText() : designatedWinArg;
                string LGX0 = errorMessage ?? mName0 + StringTable.TraceSegment1() + filterItem0 + StringTable.TraceSegment2() + lg01 + StringTable.TraceSegment3() + gwA + StringTable.GetString169();
                Diagnostics2.Logger.LogRecord(new Record { Heading = mName0, Subtitle = lg01, Summary2 = filterItem0, Footer = gwA, Summary = LGX0, Title = StringTable.TraceTitle() });
            }
            return b;
        }
    }
}
