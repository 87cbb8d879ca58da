/*
 * Builds the choice lists and filter definitions used for parameter input in a Revit add-in, and
 * converts filter rules between their stored node form and their editable view models. The
 * ParameterInfo extensions read a parameter's declared type, documentation, name and default
 * value. They return either an ObjectListItem of boxes, with the raw default as Payload, or a
 * TypedListItem tree keyed by display text, with defaults copied into Elements. Several private
 * generic builders sit behind public wrappers that find a non-public static method by a name from
 * StringTable and close it over the parameter's element type. The filter side converts in both
 * directions: ToDataGroup and ToDataValue turn groups and rules into nodes, and
 * ConvertDataGroupWith and ConvertDataValue rebuild them, with GetSpecTuple and ToSpecKind
 * translating between Keyword and ChoiceSlot.
 */
using System;
using WpfDialog;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.DB;
using Analytics;
using Annotations5;
using App.Collections;
using App.Features;
using App.Graph;
using App.Tokens;
using Catalog;
using Configuration4;
using Diagnostics;
using ElementSelection;
using FilterModel;
using Model.Choices;
using Model.Groups;
using Models2;
using Reflection.Documentation;
using Resources;
using RevitExtensions;
using RevitHelpers;
using RevitLinkSelection;
using Rules;
using IParentNode = App.Graph.IParentNode;
using TextNode = App.Graph.TextNode;

namespace Geometry5
{
  public static class ParameterChoices
  {
    /// <summary>
    /// Cache of every built-in category as a labelled box, sorted by label.
    /// GetAllBuiltInCategoryBoxes fills it on first use and it is then shared by all later calls
    /// for the life of the process.
    /// </summary>
    static List<ObjectBox> builtInCategoryBoxes;

    /// <summary>
    /// Derives the element class a parameter accepts and builds filter criteria that include only
    /// that class. Category limits and attribute-supplied pick filters are added as exclusions.
    /// Throws ArgumentException when the derived type is not a Revit Element.
    /// </summary>
    public static ElementFilterCriteria BuildElementFilter(this ParameterInfo k)
    {
      // Collection parameters contribute their item type and single parameters their own type. For
      // example, Wall[] gives Wall through GetElementType, List<Wall> gives Wall through its first
      // generic argument, and a plain Wall parameter stays Wall.
      Type elemType = typeof(IEnumerable<Element>).IsAssignableFrom(k.ParameterType) ?
        (k.ParameterType.IsArray ? k.ParameterType.GetElementType() : k.ParameterType.GetGenericArguments()[0]) :
        k.ParameterType;
      if (!typeof(Element).IsAssignableFrom(elemType)) throw new ArgumentException(StringTable.InvalidElementTypeMessage());

      ElementFilterCriteria res = new ElementFilterCriteria()
      {
        IncludeFilter = new TypeSet() { Types = new HashSet<Type>() { elemType } },
      };
      // For element types such as family symbols, the include rule is switched off and hidden, so
      // only the type filter applies.
      if (typeof(ElementType).IsAssignableFrom(elemType))
      {
        res.IncludeRule.IsEnabled = false;
        res.IncludeRule.IsHidden = true;
      }

      // A null category set means the parameter declares no category limit, and in that case
      // ExcludeFilter is left unset. Otherwise each BuiltInCategory enum value is stored as its
      // long id.
      HashSet<BuiltInCategory> availableBuiltInCategories = RibbonHelpers.GetParameterCategorySet(k);
      if (availableBuiltInCategories != null) res.ExcludeFilter = new ElementIdSet() { Ids = new HashSet<long>(availableBuiltInCategories.Select(m => (long)m)) };

      List<FilterItem> applyPickFilters = new List<FilterItem>();

      // Only attributes on the declaring member whose Identifier equals this parameter's name
      // contribute filter items. This lets one method attribute several of its parameters
      // separately.
      foreach (IIdentified minIdentified in k.Member.GetCustomAttributes<Attribute>().OfType<IIdentified>().Where(m => m.Identifier == k.Name))
      {
        applyPickFilters.AddRange((IEnumerable<FilterItem>)RevitExtensions2.GetNestedItems(minIdentified));
      }

      // With one item it is used directly, and with several they are wrapped in a ContainerNode.
      // With none, ExcludeCondition is not set at all.
      if (applyPickFilters.Count == 1) res.ExcludeCondition = applyPickFilters[0];
      else if (applyPickFilters.Count > 1) res.ExcludeCondition = new ContainerNode() { Children2 = applyPickFilters };

      return res;
    }

    /// <summary>
    /// StartIndex holds the element id and EndIndex the id of the link instance that owns it.
    /// Returns null when the link document cannot be resolved.
    /// </summary>
    public static Element GetReferencedElement(this SpanRecord k)
    {
      Document doc = GetReferenceDocument(k);
      return doc?.GetElement(ElementConverters.ToElementId(k.StartIndex));
    }

    private static Document GetReferenceDocument(SpanRecord k)
    {
      Document activeDoc = RevitApplication.Current.UiApplication.ActiveUIDocument.Document;

      Document res = activeDoc;

      // An EndIndex of -1 marks an element in the active document. Any other value is looked up as
      // a RevitLinkInstance there. The result is null if that id is not a link instance or its
      // link document is not loaded.
      if (k.EndIndex != -1)
      {
        RevitLinkInstance linkInstance = activeDoc.GetElement(ElementConverters.ToElementId(k.EndIndex)) as RevitLinkInstance;

        res = linkInstance?.GetLinkDocument();
      }

      return res;
    }

    /// <summary>
    /// Asks RibbonHelpers for a static handler method for this parameter and invokes it with
    /// (parameter, document). Returns null when there is no handler or its result is not an
    /// INameSource.
    /// </summary>
    public static INameSource InvokeValueFactory(this ParameterInfo k, Document doc)
    {
      Type type = k?.ParameterType;
      if (type == null) return null;

      MethodInfo method = RibbonHelpers.GetInputHandler(k);
      return method?.Invoke(null, new object[] { k, doc }) as INameSource;
    }

    public static INameSource CreateNumericValue(this ParameterInfo k, Document doc)
    {
      Type type = k?.ParameterType;
      if (type == null) return null;

      // Numeric parameters get a scale and unit info so the editor can show values in display
      // units. Any other type gets NaN as the scale and no unit.
      if (Cloner.IsNumericType(type))
      {
        return ColorAndParameterExtensions.CreateParameterEditor(k, RibbonHelpers.GetParameterDescription(k, doc), RevitExtensions2.GetParameterScale(k, doc), RevitExtensions2.GetParameterUnitInfo(k, doc));
      }

      return ColorAndParameterExtensions.CreateParameterEditor(k, RibbonHelpers.GetParameterDescription(k, doc), double.NaN, null);
    }

    /// <summary>
    /// Used for generic parameter types, where the first generic argument decides the editor. For
    /// example, double? yields double and gets units, while int? yields int and gets NaN with no
    /// unit.
    /// </summary>
    public static INameSource CreateGenericValue(this ParameterInfo k, Document doc)
    {
      Type type = k?.ParameterType?.GetGenericArguments()?.FirstOrDefault();
      if (type == null) return null;

      if (type == typeof(double) || type == typeof(float) || type == typeof(decimal))
      {
        return ColorAndParameterExtensions.CreateParameterEditor(k, RibbonHelpers.GetParameterDescription(k, doc), RevitExtensions2.GetParameterScale(k, doc), RevitExtensions2.GetParameterUnitInfo(k, doc));
      }

      return ColorAndParameterExtensions.CreateParameterEditor(k, RibbonHelpers.GetParameterDescription(k, doc), double.NaN, null);
    }

    public static INameSource CreateDefaultValue(this ParameterInfo k, Document doc)
    {
      return ColorAndParameterExtensions.CreateParameterEditor(k, RibbonHelpers.GetParameterDescription(k, doc), double.NaN, null);
    }

    /// <summary>
    /// Builds a keyed list of the host document plus each loaded link document reachable through an
    /// open workset. Defaults from the parameter are preselected.
    /// </summary>
    public static TypedListItem<Document> BuildDocumentChoices(this ParameterInfo k, Document doc)
    {
      TypedListItem<Document> res = new TypedListItem<Document>();

      res.Note = ReflectionHelpers.GetParameterDocumentation(k, false);
      res.Key = k.Name;

      // The host document is keyed by fixed text rather than by its title, so it always comes
      // first and cannot collide with a link title.
      res.ChildrenByKey.Add(StringTable.DocumentChoiceText(), new KeyedNode<Document>() { Key = StringTable.DocumentChoiceText(), Payload = doc });

      WorksetTable worksetTable = doc.GetWorksetTable();
      foreach (RevitLinkInstance linkInstance in new FilteredElementCollector(doc).OfClass(typeof(RevitLinkInstance)).Cast<RevitLinkInstance>())
      {
        Workset workset = worksetTable.GetWorkset(linkInstance.WorksetId);
        // Links on closed worksets are skipped, as are instances whose workset lookup returns
        // null.
        if (workset == null || !workset.IsOpen) continue;

        Document linkDoc = linkInstance.GetLinkDocument();
        // Several instances of the same link share one title. Only the first adds an entry, so
        // each linked document appears once.
        if (linkDoc != null && !res.ChildrenByKey.ContainsKey(linkDoc.Title)) res.ChildrenByKey.Add(linkDoc.Title, new KeyedNode<Document>() { Key = linkDoc.Title, Payload = linkDoc });
      }

      // The default must be an IEnumerable<Document> to be preselected. A single Document default
      // is ignored, and null entries are dropped.
      if (k.DefaultValue != null)
      {
        IEnumerable<Document> buf = k.DefaultValue as IEnumerable<Document>;
        if (buf != null && buf.Any())
          res.Elements.AddRange(buf.Where(m => m != null));
      }

      return res;
    }

    /// <summary>
    /// Single-choice workset list: user worksets only, sorted by name. The parameter default is
    /// passed through unchanged as Payload.
    /// </summary>
    public static ObjectListItem BuildWorksetChoices(this ParameterInfo k, Document doc)
    {
      ObjectListItem res = new ObjectListItem();

      res.Name7 = ReflectionHelpers.GetParameterDocumentation(k, false);
      res.Description = k.Name;

      foreach (Workset w in new FilteredWorksetCollector(doc).OfKind(WorksetKind.UserWorkset).OrderBy(m => m.Name))
      {
        res.Boxes.Add(new ObjectBox() { Description = w.Name, Value = w });
      }

      if (k.DefaultValue != null) res.Payload = k.DefaultValue;

      return res;
    }

    /// <summary>
    /// Multi-choice version of the workset list, keyed by workset name. Defaults given as an
    /// IEnumerable&lt;Workset&gt; are preselected.
    /// </summary>
    public static TypedListItem<Workset> BuildWorksetOptions(this ParameterInfo k, Document doc)
    {
      TypedListItem<Workset> res = new TypedListItem<Workset>();

      res.Note = ReflectionHelpers.GetParameterDocumentation(k, false);
      res.Key = k.Name;

      foreach (Workset w in new FilteredWorksetCollector(doc).OfKind(WorksetKind.UserWorkset).OrderBy(m => m.Name))
      {
        res.ChildrenByKey.Add(w.Name, new KeyedNode<Workset>() { Key = w.Name, Payload = w });
      }

      if (k.DefaultValue != null)
      {
        IEnumerable<Workset> buf = k.DefaultValue as IEnumerable<Workset>;
        if (buf != null && buf.Any())
          res.Elements.AddRange(buf.Where(m => m != null));
      }

      return res;
    }

    public static ObjectListItem BuildCategoryChoices(this ParameterInfo k, Document doc)
    {
      ObjectListItem res = new ObjectListItem();

      res.Name7 = ReflectionHelpers.GetParameterDocumentation(k, false);
      res.Description = k.Name;
      List<Category> allCategories = RibbonHelpers.GetParameterCategories(k, doc);

      // Only categories with negative ids are kept, which in Revit are the built-in categories, so
      // user-defined subcategories stay out of the list.
      res.Boxes = allCategories.Where(m => ElementExtensions.GetIntegerId(m.Id) < 0).OrderBy(m => m.Name).Select(m => new ObjectBox() { Description = m.Name, Value = m }).ToList();

      if (k.DefaultValue != null) res.Payload = k.DefaultValue;

      return res;
    }

    /// <summary>
    /// Filters the cached built-in category boxes down to those the parameter allows. The output
    /// keeps the cache's alphabetical order, and the document argument is not read.
    /// </summary>
    public static ObjectListItem BuildCategoryListChoices(this ParameterInfo k, Document doc)
    {
      ObjectListItem res = new ObjectListItem();

      res.Name7 = ReflectionHelpers.GetParameterDocumentation(k, false);
      res.Description = k.Name;
      List<BuiltInCategory> availableBuiltInCategories = RibbonHelpers.GetParameterBuiltInCategories(k);

      // The box objects are shared with the static cache, so changing a box here would change it
      // for every later list.
      res.Boxes = GetAllBuiltInCategoryBoxes().Where(m => availableBuiltInCategories.Any(c => (BuiltInCategory)m.Value == c)).ToList();

      if (k.DefaultValue != null) res.Payload = k.DefaultValue;

      return res;
    }

    public static TypedListItem<Category> BuildCategoryOptions(this ParameterInfo k, Document doc)
    {
      TypedListItem<Category> res = new TypedListItem<Category>();

      res.Note = ReflectionHelpers.GetParameterDocumentation(k, false);
      res.Key = k.Name;
      List<Category> allCategories = RibbonHelpers.GetParameterCategories(k, doc);

      foreach (Category ca in allCategories.Where(m => ElementExtensions.GetIntegerId(m.Id) < 0).OrderBy(m => m.Name))
      {
        res.ChildrenByKey.Add(ca.Name, new KeyedNode<Category>() { Key = ca.Name, Payload = ca });
      }

      if (k.DefaultValue != null)
      {
        IEnumerable<Category> buf = k.DefaultValue as IEnumerable<Category>;
        if (buf != null && buf.Any())
          res.Elements.AddRange(buf.Where(m => m != null));
      }

      return res;
    }

    /// <summary>
    /// Keyed multi-choice version of the built-in category list, using each label as both key and
    /// display text.
    /// </summary>
    public static TypedListItem<BuiltInCategory> BuildBuiltInCategoryOptions(this ParameterInfo k, Document doc)
    {
      TypedListItem<BuiltInCategory> res = new TypedListItem<BuiltInCategory>();

      res.Note = ReflectionHelpers.GetParameterDocumentation(k, false);
      res.Key = k.Name;
      List<BuiltInCategory> availableBuiltInCategories = RibbonHelpers.GetParameterBuiltInCategories(k);

      foreach (ObjectBox minData in GetAllBuiltInCategoryBoxes().Where(m => availableBuiltInCategories.Any(c => (BuiltInCategory)m.Value == c)))
      {
        res.ChildrenByKey.Add(minData.Description, new KeyedNode<BuiltInCategory>() { Key = minData.Description, Payload = (BuiltInCategory)minData.Value });
      }

      if (k.DefaultValue != null)
      {
        IEnumerable<BuiltInCategory> buf = k.DefaultValue as IEnumerable<BuiltInCategory>;
        // BuiltInCategory is an enum and cannot be null, so every default value is kept.
        if (buf != null && buf.Any()) res.Elements.AddRange(buf.Where(m => true));
      }

      return res;
    }

    public static ObjectListItem BuildElementChoices(this ParameterInfo k, Document doc)
    {
      return BuildElementChoicesCore(k, doc, true);
    }

    public static ObjectListItem BuildOptionalElementChoices(this ParameterInfo k, Document doc)
    {
      return BuildElementChoicesCore(k, doc, false);
    }

    /// <summary>
    /// The first box carries a null Value so the user can choose no element. Remaining elements are
    /// sorted by the same display name they are shown with, and includeLinks is passed through to
    /// how that name is built.
    /// </summary>
    public static ObjectListItem BuildElementChoicesCore(this ParameterInfo k, Document doc, bool includeLinks)
    {
      ObjectListItem res = new ObjectListItem();

      res.Name7 = ReflectionHelpers.GetParameterDocumentation(k, false);
      res.Description = k.Name;

      res.Boxes.Add(new ObjectBox() { Description = StringTable.EmptyElementChoiceText(), Value = null });

      foreach (Element el in RibbonHelpers.GetParameterElements(k, doc).OrderBy(m => RevitExtensions2.GetDisplayName(m, includeLinks, false)))
      {
        res.Boxes.Add(new ObjectBox() { Description = RevitExtensions2.GetDisplayName(el, includeLinks, false), Value = el });
      }

      if (k.DefaultValue != null) res.Payload = k.DefaultValue;

      return res;
    }

    /// <summary>
    /// Finds a non-public static generic method of this class by a StringTable-supplied name and
    /// closes it over the first generic argument of the parameter type. For example, a parameter of
    /// List&lt;WallType&gt; closes it over WallType, and it is then invoked with (parameter,
    /// document).
    /// </summary>
    public static INameSource BuildElementTypeOptions(this ParameterInfo k, Document doc)
    {
      Type paramType = k.ParameterType.GetGenericArguments()[0];
      MethodInfo method = typeof(ParameterChoices)
        .GetMethod(StringTable.ElementTypeOptionsMethodName(), BindingFlags.Static | BindingFlags.NonPublic)
        .MakeGenericMethod(new Type[] { paramType });

      return method.Invoke(null, new object[] { k, doc }) as INameSource;
    }

    /// <summary>
    /// Same reflective lookup, but the type argument is always Family regardless of the parameter's
    /// own type.
    /// </summary>
    public static TypedListItem<Family> BuildFamilyOptions(this ParameterInfo k, Document doc)
    {
      MethodInfo method = typeof(ParameterChoices)
        .GetMethod(StringTable.FamilyOptionsMethodName(), BindingFlags.Static | BindingFlags.NonPublic)
        .MakeGenericMethod(new Type[] { typeof(Family) });

      return method.Invoke(null, new object[] { k, doc }) as TypedListItem<Family>;
    }

    public static INameSource BuildElementOptions(this ParameterInfo k, Document doc)
    {
      Type paramType = k.ParameterType.GetGenericArguments()[0];
      MethodInfo method = typeof(ParameterChoices)
        .GetMethod(StringTable.ElementOptionsMethodName(), BindingFlags.Static | BindingFlags.NonPublic)
        .MakeGenericMethod(new Type[] { paramType });

      return method.Invoke(null, new object[] { k, doc }) as INameSource;
    }

    public static INameSource BuildViewOptions(this ParameterInfo k, Document doc)
    {
      Type paramType = k.ParameterType.GetGenericArguments()[0];
      MethodInfo method = typeof(ParameterChoices)
        .GetMethod(StringTable.ViewOptionsMethodName(), BindingFlags.Static | BindingFlags.NonPublic)
        .MakeGenericMethod(new Type[] { paramType });

      return method.Invoke(null, new object[] { k, doc }) as INameSource;
    }

    /// <summary>
    /// Builds a three-level tree of category name, then family name, then type name. Types whose
    /// category is missing or has a positive id are left out.
    /// </summary>
    static TypedListItem<A> x28c1e09345d6255e<A>(this ParameterInfo k, Document doc) where A : ElementType
    {
      TypedListItem<A> res = new TypedListItem<A>();

      res.Note = ReflectionHelpers.GetParameterDocumentation(k, false);
      res.Key = k.Name;

      Dictionary<string, Dictionary<string, List<A>>> typesByCategory = new Dictionary<string, Dictionary<string, List<A>>>();

      foreach (Element minElem in RibbonHelpers.GetParameterElements(k, doc).OrderBy(m => m.Name))
      {
        A minTypeElem = (A)minElem;

        // Element ids above zero mark non-built-in categories, which are skipped. An id of exactly
        // zero is not skipped by this test.
        if (minTypeElem.Category == null || ElementExtensions.GetIntegerId(minTypeElem.Category.Id) > 0) continue;

        if (!typesByCategory.ContainsKey(minTypeElem.Category.Name)) typesByCategory.Add(minTypeElem.Category.Name, new Dictionary<string, List<A>>());

        if (!typesByCategory[minTypeElem.Category.Name].ContainsKey(minTypeElem.FamilyName)) typesByCategory[minTypeElem.Category.Name].Add(minTypeElem.FamilyName, new List<A>());

        typesByCategory[minTypeElem.Category.Name][minTypeElem.FamilyName].Add(minTypeElem);
      }
      foreach (KeyValuePair<string, Dictionary<string, List<A>>> minC in typesByCategory.OrderBy(m => m.Key))
      {
        KeyedNode<A> ei = new KeyedNode<A>() { Key = minC.Key };

        foreach (KeyValuePair<string, List<A>> minF in minC.Value.OrderBy(m => m.Key))
        {
          KeyedNode<A> eo = new KeyedNode<A>() { Key = minF.Key };

          foreach (A minSymbol in minF.Value.OrderBy(m => RevitExtensions2.GetDisplayName(m, false, false)))
          {
            string key = minSymbol.Name;

            // When two types in the same family share a name, both get an id suffix. For example,
            // types "A" with ids 10 and 20: the first node stays under dictionary key "A" but its
            // display Key is rewritten with the suffix for 10. The second is stored under "A20"
            // with the suffix for 20 in its display Key. A third "A" rewrites the first again and
            // adds itself under its own id.
            if (!eo.ChildrenByKey.ContainsKey(key)) eo.ChildrenByKey.Add(key, new KeyedNode<A>() { Key = key, Payload = minSymbol });
            else
            {
              eo.ChildrenByKey[key].Key = key + string.Format(StringTable.ElementIdSuffixFormat(), ElementExtensions.GetIntegerId(eo.ChildrenByKey[key].Payload.Id));

              eo.ChildrenByKey.Add(key + ElementExtensions.GetIntegerId(minSymbol.Id).ToString(), new KeyedNode<A>() { Key = key + string.Format(StringTable.ElementIdSuffixFormat(), ElementExtensions.GetIntegerId(minSymbol.Id)), Payload = minSymbol });
            }
          }

          ei.ChildrenByKey.Add(minF.Key, eo);
        }
        res.ChildrenByKey.Add(minC.Key, ei);
      }

      if (k.DefaultValue != null)
      {
        IEnumerable<A> buf = k.DefaultValue as IEnumerable<A>;
        if (buf != null && buf.Any()) res.Elements.AddRange(buf.Where(m => m != null));
      }

      return res;
    }

    /// <summary>
    /// Flat keyed list of elements by display name. Same-named elements are told apart by the
    /// id-suffix scheme used in the type tree.
    /// </summary>
    static TypedListItem<A> x5b44f7814f83f3f4<A>(this ParameterInfo k, Document doc) where A : Element
    {
      TypedListItem<A> res = new TypedListItem<A>();

      res.Note = ReflectionHelpers.GetParameterDocumentation(k, false);
      res.Key = k.Name;

      foreach (Element minSymbol in RibbonHelpers.GetParameterElements(k, doc).OrderBy(m => m.Name))
      {
        A minFam = (A)minSymbol;
        string key = RevitExtensions2.GetDisplayName(minFam, false, false);
        if (!res.ChildrenByKey.ContainsKey(key)) res.ChildrenByKey.Add(key, new KeyedNode<A>() { Key = key, Payload = minFam });
        else
        {
          res.ChildrenByKey[key].Key = key + string.Format(StringTable.ElementIdSuffixFormat(), ElementExtensions.GetIntegerId(res.ChildrenByKey[key].Payload.Id));

          res.ChildrenByKey.Add(key + ElementExtensions.GetIntegerId(minFam.Id).ToString(), new KeyedNode<A>() { Key = key + string.Format(StringTable.ElementIdSuffixFormat(), ElementExtensions.GetIntegerId(minFam.Id)), Payload = minFam });
        }
      }

      if (k.DefaultValue != null)
      {
        IEnumerable<A> buf = k.DefaultValue as IEnumerable<A>;
        if (buf != null && buf.Any()) res.Elements.AddRange(buf.Where(m => m != null));
      }

      return res;
    }

    /// <summary>
    /// Two-level tree grouping elements by category name and then by display name. Within a
    /// category, clashes are resolved by appending element ids.
    /// </summary>
    static TypedListItem<A> x5dcfda53d600b2f1<A>(this ParameterInfo k, Document doc) where A : Element
    {
      TypedListItem<A> res = new TypedListItem<A>();

      res.Note = ReflectionHelpers.GetParameterDocumentation(k, false);
      res.Key = k.Name;

      Dictionary<string, List<A>> typesByCategory = new Dictionary<string, List<A>>();

      foreach (Element minElem in RibbonHelpers.GetParameterElements(k, doc).OrderBy(m => m.Name))
      {
        A minTypeElem = (A)minElem;
        string key = RevitExtensions2.GetCategoryName(minTypeElem);

        if (!typesByCategory.ContainsKey(key)) typesByCategory.Add(key, new List<A>());

        typesByCategory[key].Add(minTypeElem);
      }
      foreach (KeyValuePair<string, List<A>> minC in typesByCategory.OrderBy(m => m.Key))
      {
        KeyedNode<A> ei = new KeyedNode<A>() { Key = minC.Key };

        foreach (A minSymbol in minC.Value.OrderBy(m => m.Name))
        {
          string key = RevitExtensions2.GetDisplayName(minSymbol, false, false);

          if (!ei.ChildrenByKey.ContainsKey(key)) ei.ChildrenByKey.Add(key, new KeyedNode<A>() { Key = key, Payload = minSymbol });
          else
          {
            ei.ChildrenByKey[key].Key = key + string.Format(StringTable.ElementIdSuffixFormat(), ElementExtensions.GetIntegerId(ei.ChildrenByKey[key].Payload.Id));

            ei.ChildrenByKey.Add(key + ElementExtensions.GetIntegerId(minSymbol.Id).ToString(), new KeyedNode<A>() { Key = key + string.Format(StringTable.ElementIdSuffixFormat(), ElementExtensions.GetIntegerId(minSymbol.Id)), Payload = minSymbol });
          }
        }

        res.ChildrenByKey.Add(minC.Key, ei);
      }

      if (k.DefaultValue != null)
      {
        IEnumerable<A> buf = k.DefaultValue as IEnumerable<A>;
        if (buf != null && buf.Any()) res.Elements.AddRange(buf.Where(m => m != null));
      }

      return res;
    }

    /// <summary>
    /// Groups views into a two-level tree. Templates are grouped by their view type and other views
    /// by their ViewFamilyType.
    /// </summary>
    static TypedListItem<A> x8dff6d12829e56b9<A>(this ParameterInfo k, Document doc) where A : View
    {
      TypedListItem<A> res = new TypedListItem<A>();

      res.Note = ReflectionHelpers.GetParameterDocumentation(k, false);
      res.Key = k.Name;

      Dictionary<string, List<A>> typesByCategory = new Dictionary<string, List<A>>();

      foreach (Element minView in RibbonHelpers.GetParameterElements(k, doc).OrderBy(m => m.Name))
      {
        A minForView = (A)minView;
        string key;
        // Template keys come from the ViewType enum name split into title words, with underscores
        // replaced and a template suffix added, so templates sort separately from ordinary views.
        if (minForView.IsTemplate)
        {
          key = WpfHelpers.ToTitleWords(minForView.ViewType.ToString()).Replace(StringTable.UnderBarText(), StringTable.DoubleDashText()) + StringTable.TemplateSuffixText();
        }
        else
        {
          ViewFamilyType viewFamilyType = doc.GetElement(minForView.GetTypeId()) as ViewFamilyType;

          // Non-template views whose type element is not a ViewFamilyType are left out entirely.
          if (viewFamilyType == null) continue;

          key = viewFamilyType.FamilyName + StringTable.TildeText();

          // The type name is appended only when it differs from the family name, so a type named
          // like its family gives a shorter key.
          if (viewFamilyType.FamilyName != viewFamilyType.Name) key += StringTable.TypeNameOpenText() + viewFamilyType.Name + StringTable.Text239();
        }

        if (!typesByCategory.ContainsKey(key)) typesByCategory.Add(key, new List<A>());

        typesByCategory[key].Add(minForView);
      }

      foreach (KeyValuePair<string, List<A>> minC in typesByCategory.OrderBy(m => m.Key))
      {
        KeyedNode<A> ei = new KeyedNode<A>() { Key = minC.Key };

        foreach (A minSymbol in minC.Value.OrderBy(m => m.Name))
        {
          string key = RevitExtensions2.GetDisplayName(minSymbol, false, false);

          ei.ChildrenByKey.Add(key, new KeyedNode<A>() { Key = key, Payload = minSymbol });
        }

        res.ChildrenByKey.Add(minC.Key, ei);
      }

      if (k.DefaultValue != null)
      {
        IEnumerable<A> buf = k.DefaultValue as IEnumerable<A>;
        if (buf != null && buf.Any()) res.Elements.AddRange(buf.Where(m => m != null));
      }

      return res;
    }

    /// <summary>
    /// Builds the label list once from ElementExtensions.GetCategoryLabels, with the enum value as
    /// Value and the label as Description. Every later call returns the same list instance.
    /// </summary>
    static List<ObjectBox> GetAllBuiltInCategoryBoxes()
    {
      if (builtInCategoryBoxes == null)
      {
        List<ObjectBox> boxes = ElementExtensions.GetCategoryLabels().Select(m => new ObjectBox() { Description = m.Value, Value = m.Key }).ToList();

        builtInCategoryBoxes = new List<ObjectBox>(boxes.OrderBy(m => m.Description));
      }

      return builtInCategoryBoxes;
    }

    /// <summary>
    /// Dispatches at run time to the ToViewModel overload matching the node's concrete type:
    /// Binding2, ValueHolder or SingleChildNode. Any other type has no matching overload and the
    /// call throws at run time.
    /// </summary>
    public static UnitParameterViewModel ConvertDataValue(this FilterItem k, FilterGroup group)
    {
      return ToViewModel((dynamic)k, group);
    }

    /// <summary>
    /// Converts an edited rule back into a filter node. This is the reverse of ConvertDataValue.
    /// </summary>
    public static FilterItem ToDataValue(this UnitParameterViewModel k)
    {
      FilterKey entry = k.SelectedEntry;
      DataItem item = entry == null ? null : ToDataItem(entry);

      // For instance rules, the override checkbox replaces the flag carried by the selected entry.
      if (k.UsesInstances && item is OptionalFlag flag) flag.Flag = k.IsOverride;

      (ChoiceSlot?, bool) spec = GetSpecTuple(k.SelectedSpec);

      FilterItem res;
      // A null slot means the rule only names its target, so a ValueHolder is used. Otherwise a
      // Binding2 holds the slot as Mode together with the value converted to internal units.
      if (!spec.Item1.HasValue) res = new ValueHolder() { Target = item };
      else
      {
        object data = RibbonHelpers.ConvertToInternalValue(k);
        res = new Binding2() { Mode = spec.Item1.Value, Owner = item, Data = data };
      }

      // The tuple's second item wraps the node. For example, Keyword.Else gives (Slot1, true),
      // which becomes SingleChildNode { Child = Binding2 { Mode = Slot1 } }, and Keyword.Null
      // gives a wrapped ValueHolder.
      if (spec.Item2) res = new SingleChildNode() { Child = res };

      return res;
    }

    private static UnitParameterViewModel ToViewModel(this Binding2 k, FilterGroup group)
    {
      ForgeTypeId unitTypeId = null;
      string searchText = StringTable.Text010();

      // String data becomes the search text as is. A ValueRecord is formatted with its stored
      // unit, and any other data leaves the default text.
      string text = k.Data as string;
      if (text != null) searchText = text;
      else
      {
        ValueRecord record = k.Data as ValueRecord;
        if (record != null)
        {
          unitTypeId = ElementExtensions.ToForgeTypeId2(record.Text);
          searchText = RevitExtensions2.FormatWithUnit(record.Amount, unitTypeId, group.SourceDocument);
        }
      }

      UnitParameterViewModel res = new UnitParameterViewModel(group.SourceDocument, group.Elements, group.SelectedElements, group.Entries, group.ShowLinks);
      res.SelectedSpec = ToSpecKind(k.Mode);
      ApplyParent(k, res);

      // UnitOptions is read only after ApplyParent has set the entry. With no stored unit, the
      // match is on a null DisplayName.
      res.SelectedUnit = res.UnitOptions?.FirstOrDefault(m => m.DisplayName == (unitTypeId == null ? null : ElementExtensions.GetDisplayLabel(unitTypeId, true)));
      res.SearchText = searchText;

      return res;
    }

    /// <summary>
    /// A ValueHolder maps to Keyword.Export, which GetSpecTuple turns back into (null, false), so
    /// the round trip gives a ValueHolder again.
    /// </summary>
    private static UnitParameterViewModel ToViewModel(this ValueHolder k, FilterGroup group)
    {
      UnitParameterViewModel res = new UnitParameterViewModel(group.SourceDocument, group.Elements, group.SelectedElements, group.Entries, group.ShowLinks);
      res.SelectedSpec = Keyword.Export;
      ApplyParent(k, res);
      return res;
    }

    /// <summary>
    /// Builds the view model from the wrapped child and then passes its keyword through
    /// DialogRegistry.ToNegatedKeyword. This restores the second tuple item that ToDataValue turned
    /// into the wrapper.
    /// </summary>
    private static UnitParameterViewModel ToViewModel(this SingleChildNode k, FilterGroup group)
    {
      UnitParameterViewModel res = ConvertDataValue(k.Child, group);
      res.SelectedSpec = DialogRegistry.ToNegatedKeyword(res.SelectedSpec);
      return res;
    }

    /// <summary>
    /// Copies the node's parent item into the view model. A null parent leaves the model untouched,
    /// including IsSuspended.
    /// </summary>
    private static void ApplyParent(this IGraphNode k, UnitParameterViewModel viewModel)
    {
      DataItem parent = k.Parent;
      if (parent == null) return;

      // The entry is chosen from SourceEntries only for non-instance rules. Instance rules keep
      // whatever entry they already have.
      if (!viewModel.UsesInstances)
      {
        List<FilterKey> entries = viewModel.SourceEntries.ToList();
        viewModel.SelectedEntry = FindEntry(parent, entries);
      }

      OptionalFlag flag = parent as OptionalFlag;
      if (flag != null)
      {
        viewModel.IsOverride = flag.Flag;
        viewModel.SelectedName = flag.Key;
      }
      else
      {
        TextNode textNode = parent as TextNode;
        if (textNode != null)
        {
          viewModel.IsOverride = false;
          viewModel.SelectedName = RibbonHelpers.FindDescriptorByName(textNode.Text)?.Text;
        }
      }

      // Set last, after every selection above has been applied.
      viewModel.IsSuspended = true;
    }

    /// <summary>
    /// Returns null for a null item or no entries. An item that fails RevitExtensions2.IsValid
    /// matches the first entry without text.
    /// </summary>
    private static FilterKey FindEntry(this DataItem k, List<FilterKey> entries)
    {
      if (k == null || entries == null || entries.Count == 0) return null;

      if (!RevitExtensions2.IsValid(k)) return entries.FirstOrDefault(m => !m.HasText);

      OptionalFlag flag = k as OptionalFlag;
      // A flag item must match both its flag and its text. A text node matches on the descriptor
      // text found for its name, and any other item type finds nothing.
      if (flag != null) return entries.FirstOrDefault(m => m.Flag == flag.Flag && m.Text == flag.Key);

      TextNode textNode = k as TextNode;
      if (textNode != null) return entries.FirstOrDefault(m => m.Text == RibbonHelpers.FindDescriptorByName(textNode.Text)?.Text);

      return null;
    }

    /// <summary>
    /// Open groups become ContainerNode and all others ListNode. Only locked rules are written, and
    /// subgroups are converted recursively.
    /// </summary>
    public static IParentNode ToDataGroup(this FilterGroup k)
    {
      IParentNode res;
      if (k.Kind == Bracket.Open) res = new ContainerNode(); else res = new ListNode();

      res.Children.AddRange(k.Rules.Where(m => m.IsLocked).Select(m => ToDataValue(m)));
      // Subgroups that end up with no children are dropped, checked bottom-up, so a branch holding
      // only unlocked rules disappears. Rules come before subgroups, so their original
      // interleaving is not kept.
      res.Children.AddRange((IEnumerable<FilterItem>)k.Groups.Select(m => ToDataGroup(m)).Where(m => m.Children.Count != 0));

      return res;
    }

    public static FilterGroup ConvertDataGroup(this IParentNode k, ElementFilterPresenter presenter)
    {
      return ConvertDataGroupWith(k, presenter.SourceDocument, presenter.Elements, presenter.FilterModel.ShowLinks);
    }

    /// <summary>
    /// Reverse of ToDataGroup. A ContainerNode becomes an open group and any other parent node a
    /// closed one.
    /// </summary>
    public static FilterGroup ConvertDataGroupWith(this IParentNode k, Document doc, RangeObservableCollection<Element> elements, bool showLinks)
    {
      FilterGroup res = new FilterGroup(doc, elements, showLinks);
      res.Kind = k is ContainerNode ? Bracket.Open : Bracket.Close;
      res.Groups = new ObservableCollection<FilterGroup>(k.Children.OfType<IParentNode>().Select(m => ConvertDataGroupWith(m, doc, elements, showLinks)));
      // Rules are converted with the new group as context, so they take its document, elements and
      // link setting. Nested parent nodes were already turned into subgroups above.
      res.Rules = new ObservableCollection<UnitParameterViewModel>(k.Children.Where(m => m != null && !(m is IParentNode)).Select(m => ConvertDataValue(m, res)));
      return res;
    }

    /// <summary>
    /// Text matching a known descriptor title becomes a TextNode. Any other text becomes an
    /// OptionalFlag that keeps the entry's flag.
    /// </summary>
    public static DataItem ToDataItem(this FilterKey k)
    {
      LabelInfo? label = RibbonHelpers.FindDescriptorByTitle(k.Text);
      if (label.HasValue) return new TextNode() { Text = label.Value.Title };

      return new OptionalFlag() { Key = k.Text, Flag = k.Flag };
    }

    /// <summary>
    /// Dispatches at run time to the ToFilterKey overload for OptionalFlag or TextNode.
    /// </summary>
    public static FilterKey ToItemValue(this DataItem k)
    {
      return ToFilterKey((dynamic)k);
    }

    private static FilterKey ToFilterKey(this OptionalFlag k)
    {
      return new FilterKey() { Text = k.Key, Flag = k.Flag };
    }

    /// <summary>
    /// Only the text is filled, from the descriptor looked up by name, and Flag keeps its default.
    /// </summary>
    private static FilterKey ToFilterKey(this TextNode k)
    {
      FilterKey res = new FilterKey();
      res.Text = RibbonHelpers.FindDescriptorByName(k.Text)?.Text;
      return res;
    }

    /// <summary>
    /// Turns objects into rows of display strings. An optional first row holds property names, and
    /// names in excludedNames are skipped as columns.
    /// </summary>
    public static List<ObjectCollection> ToPropertyTable(this IEnumerable<DataObject> k, List<string> excludedNames, bool addHeader = true)
    {
      List<ObjectCollection> res = new List<ObjectCollection>();

      // Columns come from the first item's runtime type, so every item must have that type's
      // properties. An empty input returns an empty table with no header.
      Type type = k.FirstOrDefault()?.GetType();
      if (type == null) return res;

      List<PropertyInfo> properties = type.GetProperties().ToList();
      if (excludedNames != null) properties = properties.Where(p => excludedNames.All(n => p.Name != n)).ToList();

      if (addHeader) res.Add(new ObjectCollection() { Objects = properties.Select(p => (object)p.Name).ToList() });

      res.AddRange(k.Select(d => new ObjectCollection() { Objects = properties.Select(p => (object)ToDisplayString(p.GetValue(d))).ToList() }));

      return res;
    }

    /// <summary>
    /// Null becomes the default text. Otherwise dispatch picks the ElementId,
    /// IEnumerable&lt;ElementId&gt; or object overload by runtime type.
    /// </summary>
    public static string ToDisplayString(this object k)
    {
      if (k == null) return StringTable.Text010();

      return ToIdString((dynamic)k);
    }

    public static string ToIdString(this ElementId k)
    {
      return (k == null ? null : ElementExtensions.GetIntegerId(k).ToString()) ?? StringTable.Text010();
    }

    /// <summary>
    /// Null ids inside the sequence are skipped. The rest are written as integer ids joined by a
    /// separator from StringTable.
    /// </summary>
    public static string ToIdListString(this IEnumerable<ElementId> k)
    {
      if (k == null) return StringTable.Text010();

      return string.Join(StringTable.Text238(), k.Where(m => m != null).Select(m => ElementExtensions.GetIntegerId(m)));
    }

    private static string ToIdString(this IEnumerable<ElementId> k)
    {
      return ToIdListString(k);
    }

    private static string ToIdString(this object k)
    {
      return (k != null ? MemberExtensions.ConvertToString(k, false) : null) ?? StringTable.Text010();
    }

    /// <summary>
    /// Maps a keyword to its slot and whether the node is wrapped in a SingleChildNode. A null slot
    /// produces a ValueHolder, and unknown keywords throw.
    /// </summary>
    public static (ChoiceSlot?, bool) GetSpecTuple(this Keyword k)
    {
      switch (k)
      {
        case Keyword.If:
          return (ChoiceSlot.Slot1, false);
        case Keyword.Else:
          return (ChoiceSlot.Slot1, true);
        case Keyword.While:
          return (ChoiceSlot.Slot6, false);
        case Keyword.For:
          return (ChoiceSlot.Slot5, false);
        case Keyword.Return:
          return (ChoiceSlot.Slot3, false);
        case Keyword.Break:
          return (ChoiceSlot.Slot4, false);
        case Keyword.Continue:
          return (ChoiceSlot.Slot7, false);
        case Keyword.Var:
          return (ChoiceSlot.Slot7, true);
        case Keyword.Const:
          return (ChoiceSlot.Slot8, false);
        case Keyword.Func:
          return (ChoiceSlot.Slot8, true);
        case Keyword.Class:
          return (ChoiceSlot.Slot9, false);
        case Keyword.Import:
          return (ChoiceSlot.Slot9, true);
        case Keyword.Export:
          return (null, false);
        case Keyword.Null:
          return (null, true);
        default:
          throw new ArgumentOutOfRangeException(nameof(k));
      }
    }

    /// <summary>
    /// Maps a slot back to its unwrapped keyword. The wrapped variants are restored separately by
    /// the SingleChildNode overload of ToViewModel.
    /// </summary>
    public static Keyword ToSpecKind(this ChoiceSlot k)
    {
      switch (k)
      {
        case ChoiceSlot.Slot1:
          return Keyword.If;
        case ChoiceSlot.Slot2:
          return Keyword.Else;
        case ChoiceSlot.Slot3:
          return Keyword.Return;
        case ChoiceSlot.Slot4:
          return Keyword.Break;
        case ChoiceSlot.Slot5:
          return Keyword.For;
        case ChoiceSlot.Slot6:
          return Keyword.While;
        case ChoiceSlot.Slot7:
          return Keyword.Continue;
        case ChoiceSlot.Slot8:
          return Keyword.Const;
        case ChoiceSlot.Slot9:
          return Keyword.Class;
        default:
          throw new ArgumentOutOfRangeException(nameof(k));
      }
    }
  }
}
