/*
 * Extension helpers over the Revit API that gather elements, open, reload and save documents, and
 * convert enumerables into a requested collection type. Element gathering runs from
 * GetElementsByScope to CollectElementsInScope, which fans out over the documents picked by the
 * selection's record and runs CollectFilteredElements on each. That method narrows a
 * FilteredElementCollector by open worksets, primary design options and each filter rule, then
 * filters in memory by mapped types, the selection condition and sub-components. Null inputs are
 * mostly logged through Logger with StringTable texts and answered with null.
 */
using Autodesk.Revit.DB;
using Resources;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Interop;
using FilterModel;
using App.Graph;
using App.Conditions;
using Model.Choices;
using Rules;
using RevitExtensions;
using Diagnostics;
using ObjectExtensions = App.Conditions.ObjectExtensions;

namespace RevitHelpers
{
    public static class RevitDocumentExtensions
    {
        #region ConvertObjectToType;

        /// <summary>
        /// Copies the items of d into a new instance of e. For arrays the items are counted first
        /// and then copied, so a three-item List&lt;int&gt; converted to int[] gives an int[3].
        /// Interface targets become List&lt;T&gt;, so IEnumerable&lt;string&gt; yields a
        /// List&lt;string&gt;.
        /// </summary>
        public static object ConvertToCollectionType(this Object d, Type e)
        {
            if (d == null || e == null) return null;

            // String is excluded because it is itself an IEnumerable of char, so without this
            // check a string target would be built as a collection.
            if (!(typeof(System.Collections.IEnumerable).IsAssignableFrom(e)) || e == typeof(String)) // döndörülmek istenen tür enumeriable değilse
                return d; //işlemi geri al

            if (e.IsArray) //dizi istenen bir obje ise
            {
                Type args = e.GetElementType(); // dizinin içindeki türü alıyoruz
                IEnumerable en = d as IEnumerable; //türü döndürülen objeyi aslında içinde ienumberable varmış o gibi cast ediyoruz
                IEnumerator ie = en.GetEnumerator(); //bu ienumrable in enumratorunu alıyoruz

                int z = 0;
                while (ie.MoveNext()) //dönderdüğümiz ienumarablein uzunluunu buluyoruz
                { z++; }

                // Activator with a single int argument calls the array's length constructor.
                Array a = Activator.CreateInstance(e, new object[] { z } ) as Array; //yeni bir array oluşturuyoruz

                // The counting loop used up the enumerator, so a fresh one is taken before the copy.
                ie = en.GetEnumerator();
                for (int i = 0; i < z; i++) //bu new arrayin içine birer birerr atıyoruz
                {
                    ie.MoveNext();
                    a.SetValue(ie.Current, i);

                }

                return a;
            }
            else
            {
                // For a generic type its first type argument is taken as the element type;
                // otherwise object is used.
                Type args = e.IsGenericType ? e.GetGenericArguments()[0] : typeof(object); //istenen türün içinde ne olduğunu bul, yani list<string> içinde string i bul
                if (e.IsInterface) e = typeof(List<>).MakeGenericType(new Type[] { args }); //interface imiş döndürmek istenilen
                                                                                            //list<string> gibi bir şey


                object o = Activator.CreateInstance(e);
                IList il = o as IList; //list oluşturuyorous<string> lazım bize tip olarak
                // Types that are not IList, such as HashSet<T>, have their Add(T) method found by
                // reflection and invoked once per item.
                var add = il == null ? e.GetMethod("Add", new Type[] { args }) : null;

                foreach (object f in d as IEnumerable)
                {
                    if (il != null) il.Add(f); else add.Invoke(o, new object[] { f }); //döndürülen objenin içindeki elemanları teker teker atıyor
                }

                return o;
            }
        }
        #endregion;

        #region CompareParameterValue

        /// <summary>
        /// The result comes straight from ConditionEvaluator.CompareObjects on the parameter, the
        /// record's Amount, the slot f and g, so a null result stays null.
        /// </summary>
        public static bool? SetParameterValue(this Parameter d, ValueRecord e, ChoiceSlot f, object g)
        {
            return ConditionEvaluator.CompareObjects(d, e.Amount, f, g);
        }

        #endregion;

        #region GetDocumentElements

        public static List<Element> GetElementsByScope(this Document d, IElementFilter e, bool f = true, bool g = true, bool h = false)
        {
            // The cast throws InvalidCastException for any IElementFilter that is not an
            // ElementSelection2.
            return CollectElementsInScope(d, (ElementSelection2)e, f, g, h);
        }

        public static List<Element> CollectElementsInScope(this Document d, ElementSelection2 e, bool f = true, bool g = true, bool h = false)
        {
            if (d == null) { Logger.Log(StringTable.DocumentIsNullText()); return null; }
            if (e == null) { Logger.Log(StringTable.SelectionIsNullText()); return null; }
            // The flags shift one place here: f is the workset check, g the design-option check
            // and h includes sub-components. Each document from the record is collected with the
            // selection's rules and condition, and the lists are joined in document order.
            return RevitExtensions2.FilterDocuments (d, e.Record).SelectMany (doc => doc.CollectFilteredElements (e.FilterRules, e.Selection, f, g, h)).ToList ();
        }

        #endregion;

        #region GetDocumentElements

        public static List<Element> CollectFilteredElements(this Document d, IEnumerable<FilterRule2> e, FilterItem f = null, bool g = true, bool h = true, bool i = false)
        {
            if (d == null) { Logger.Log(StringTable.DocumentIsNullText()); return null; }
            var j = new FilteredElementCollector(d);
            // When g is set in a workshared model, elements on closed user worksets are left out.
            // If every user workset is closed, an empty list comes back without running the
            // collector.
            if (g && d.IsWorkshared) 
            {
                var k = new FilteredWorksetCollector(d).OfKind (WorksetKind.UserWorkset);
                if(k.Any(ws => !ws.IsOpen))
                {
                    if(k.All(ws => !ws.IsOpen)) return new List<Element>();
                    // Each inverted ElementWorksetFilter passes elements not on that closed
                    // workset, and the AND keeps only elements on none of them.
                    j = j.WherePasses(new LogicalAndFilter(k.Where(ws => !ws.IsOpen).Select(ws => new ElementWorksetFilter(ws.Id, true)).ToList<ElementFilter>()));
                }
            }
            if (h)
            {
                // With h set, elements pass only if they belong to no design option
                // (InvalidElementId) or to a primary one, so secondary options are dropped. When
                // the model has no primary options, no design-option filter is added.
                var p = new FilteredElementCollector(d).OfClass(typeof(DesignOption)).Cast<DesignOption>().Where(o => o.IsPrimary).Select(o => o.Id).ToList();
                if(p.Any())
                {
                    var z = new List<ElementFilter>();
                    z.Add (new ElementDesignOptionFilter (ElementId.InvalidElementId));
                    z.AddRange (p.Select(id => new ElementDesignOptionFilter(id)));
                    var o = new LogicalOrFilter(z);
                    j = j.WherePasses(o);
                }
            }
            if(e != null)
                foreach (var f2 in e)
                {
                    // Null rules, and rules that ToElementFilterOrDefault turns into null, are
                    // skipped, so they narrow nothing.
                    var f3 = f2 != null ? FilterExtensions.ToElementFilterOrDefault(f2, d) : null;
                    if(f3 != null) j = j.WherePasses(f3);
                }
            // The OR of type and non-type elements matches everything. It gives the collector a
            // filter to pass even when no rule added one, before the results are materialized.
            var r = j.WherePasses(new LogicalOrFilter(new ElementIsElementTypeFilter(false), new ElementIsElementTypeFilter(true))).ToList();
            var i2 = (e?.FirstOrDefault(rule => rule is TypeSet) as TypeSet)?.Types;
            // Only the first TypeSet rule counts, and only if at least one of its types is mapped.
            // An element then stays when its runtime class equals or derives from a listed type,
            // so a Wall is kept under a set holding Wall.
            if(i2 != null && i2.Any(t => !ElementExtensions.IsNotMappedType (t))) r = r.Where(el => i2.Any(t => t.IsAssignableFrom(el.GetType()))).ToList();
            // A condition result of null or false drops the element.
            if (f != null) r = r.Where(el => ObjectExtensions.EvaluateCondition(el, f) == true).ToList();
            // Elements that are not FamilyInstance become null in the cast, and IsSubComponent
            // returns false for null, so they are kept.
            if (!i) r = r.Where(el => !((el as FamilyInstance).IsSubComponent ())).ToList();
            return r;
        }

        #endregion;

        #region IsSubComponent
        private static bool IsSubComponent(this FamilyInstance d)
        {
            if (d == null) return false;
            return d.SuperComponent != null;
        }
        #endregion;

        #region OpenLinkedDocument

        /// <summary>
        /// Opens the linked file again from its model path in d's application, with default
        /// OpenOptions when none are given. An exception from opening is logged with its message,
        /// and null is returned.
        /// </summary>
        public static Document OpenLinkedDocument(this Document d, OpenOptions e = null)
        {
            if (d == null) { Logger.Log(StringTable.NoDocumentText()); return null; }
            if (!d.IsLinked) { Logger.Log(StringTable.NotLinkedText()); return null; }
            var f = d.Application;
            var g = RevitExtensions2.GetModelPath(d);
            e = e ?? new OpenOptions();
            Document h = null;
            try 
            {
                h = f.OpenDocumentFile(g, e);
            } 
            catch(Exception i) 
            { 
                Logger.Log(StringTable.OpenFailedText() + i.Message); 
            }
            return h;
        }

        #endregion;

        #region OpenFile

        /// <summary>
        /// UseShellExecute lets the operating system open the path with its associated program, so
        /// document paths work, not only executables.
        /// </summary>
        public static void OpenWithShell(this String d)
        {
            ProcessStartInfo info = new ProcessStartInfo
            {
                FileName = d,
                UseShellExecute = true
            };

            Process.Start(info);
        }

        #endregion;

        #region ReloadLink

        public static LinkLoadResult ReloadLinkInstance(this RevitLinkInstance d)
        {
            if (d == null) { Logger.Log(StringTable.LinkInstanceNullText()); return null; }
            // d.Document is the host that holds the instance, and the link document is matched by
            // its title in ReloadLink.
            var e = d.Document;
            var f = d.GetLinkDocument();
            return ReloadLink(e, f);
        }

        public static LinkLoadResult ReloadLink(this Document d, Document e)
        {
            if (d == null || e == null) { Logger.Log(StringTable.ReloadDocumentsNullText()); return null; }
            var f = new FilteredElementCollector(d).OfClass(typeof(RevitLinkType)).ToElements();
            // The link type is matched by name, which is the link document's title plus the link
            // file extension from StringTable. The first match wins, and a missing match is
            // logged.
            var g = f.Where(el => el.Name == e.Title + StringTable.LinkFileExtension()).FirstOrDefault() as RevitLinkType;
            if (g == null) { Logger.Log(StringTable.LinkTypeNotFoundText()); return null; }
            return g.Reload();
        }

        #endregion;

        #region SaveDocument

        public static void SaveOrSynchronize(this Document d)
        {
            if (d == null) { Logger.Log(StringTable.NoDocumentText()); return; }
            // Cloud models are synchronized with central using default options, and every other
            // model is saved in place.
            if(d.IsModelInCloud)
            {
                d.SynchronizeWithCentral(new TransactWithCentralOptions (), new SynchronizeWithCentralOptions ());
            }
            else { d.Save(); }
        }
        #endregion;
    }
}
