/*
 * Builds per-section report rows for duct or pipe runs and writes them to a workbook, and places
 * fire dampers on ducts and fire collars on pipes where they meet host elements chosen by
 * configured rules. BuildSectionReport puts a header row of unit symbols first, then one row per
 * section element, filled by small extension setters that leave a column unset when no value can
 * be read; ExportReport then writes those rows and can open the file. The two tool commands check
 * their rules before any model change, narrow the input elements per rule through FilterElements,
 * and call PlaceAtIntersections for each element inside a single TransactionGroup. Both commands
 * reset the shared static fields ec and eC before placing, and the result returns eC as Items.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using AppRuntime;
using Collectors;
using Commands;
using App.Contracts3;
using Configuration;
using Contouring.Text;
using Diagnostics2;
using ExcelCellBridge;
using ExcelModels;
using FilterRules;
using Filters;
using FireRules;
using FireSettings;
using MepDomains;
using Messaging;
using PlacementModels;
using ReportOptions;
using RevitHelpers;
using SectionReports;
using Sections;
using SettingsModels;
using UiExtensions;
using UnitFormatting;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;

namespace FireProtectionPlacement
{
  public static partial class FirePlacementTools
  {
    /// <summary>
    /// Output rows keep the order of sectionElements, after one header row. The unit formats are
    /// resolved once here and reused for every row, so the header symbols and the formatted values
    /// always agree.
    /// </summary>
    private static List<SectionReportRow> BuildSectionReport(
      this Document document,
      List<SectionElement> sectionElements,
      MepDomain domain,
      ReportKind kind)
    {
      List<SectionReportRow> rows = new List<SectionReportRow>();
      UnitFormat flowFormat = document.GetFlowFormat(domain);
      UnitFormat pressureFormat = document.GetPressureFormat(domain);
      UnitFormat lengthFormat = document.GetLengthFormat();
      // Only duct rows show connector angles, so the angle format is fetched for Duct reports
      // only; for other kinds it stays null and the header uses a string-table text for that
      // column.
      UnitFormat angleFormat = kind == ReportKind.Duct ? document.GetAngleFormat() : null;
      SectionReportRow headerRow;
      switch (kind)
      {
        case ReportKind.Duct:
          headerRow = new DuctReportRow();
          break;
        default:
          headerRow = new PipeReportRow();
          break;
      }
      // The first row holds unit symbols instead of values, so it labels the unit of each column
      // in the exported sheet.
      headerRow.FillUnitHeader(flowFormat, pressureFormat, lengthFormat, angleFormat, kind);
      rows.Add(headerRow);
      for (int index = 0; index < sectionElements.Count; ++index)
      {
        Element element = sectionElements.ElementAtOrDefault<SectionElement>(index)?.Element;
        Autodesk.Revit.DB.Mechanical.MEPSection mepSection = sectionElements.ElementAtOrDefault<SectionElement>(index)?.Section;
        SectionReportRow newRow;
        switch (kind)
        {
          case ReportKind.Duct:
            newRow = new DuctReportRow();
            break;
          default:
            newRow = new PipeReportRow();
            break;
        }
        SectionReportRow row = newRow;
        row.Id = element.Id.ToIdValue();
        row.Name = element.GetDisplayName();
        // Elements without a section keep an empty section number; SetFlow and SetLength also
        // handle a null section.
        if (mepSection != null)
          row.SectionNumber = mepSection.Number;
        row.SetFlow(element, mepSection, domain, flowFormat);
        row.SetPressureDrop(element, domain, pressureFormat);
        row.SetDimensions(element, lengthFormat);
        row.SetLength(element, mepSection, lengthFormat);
        row.SetSystemAbbreviation(element);
        // The neighbours are taken at index - 1 and index + 1. ElementAtOrDefault yields null past
        // either end, so with three elements only the middle one gets both a previous and a next
        // element, and only that row can get an angle.
        if (kind == ReportKind.Duct && row is DuctReportRow ductRow)
        {
          Element previousElement = sectionElements.ElementAtOrDefault<SectionElement>(index - 1)?.Element;
          Element nextElement = sectionElements.ElementAtOrDefault<SectionElement>(index + 1)?.Element;
          ductRow.SetConnectorInfo(element, previousElement, nextElement, angleFormat);
        }
        rows.Add(row);
      }
      return rows;
    }

    /// <summary>
    /// Width, Height, Diameter and Length all show the one length symbol. The three duct-only
    /// columns are filled only when kind is Duct and the row really is a DuctReportRow.
    /// </summary>
    private static void FillUnitHeader(
      this SectionReportRow row,
      UnitFormat flowFormat,
      UnitFormat pressureFormat,
      UnitFormat lengthFormat,
      UnitFormat angleFormat,
      ReportKind kind)
    {
      row.Id = StringTable.GetString1();
      row.SectionNumber = StringTable.GetString1();
      row.Name = StringTable.GetString1();
      row.Flow = flowFormat.Symbol;
      row.PressureDrop = pressureFormat.Symbol;
      row.Width = lengthFormat.Symbol;
      row.Height = lengthFormat.Symbol;
      row.Diameter = lengthFormat.Symbol;
      row.Length = lengthFormat.Symbol;
      row.SystemAbbreviation = StringTable.GetString1();
      row.Comment = StringTable.GetString1();
      if (kind != ReportKind.Duct || !(row is DuctReportRow ductRow))
        return;
      ductRow.AspectRatio = StringTable.GetString1();
      ductRow.ConnectorShapes = StringTable.GetString1();
      ductRow.Angle = angleFormat?.Symbol ?? StringTable.GetString1();
    }

    /// <summary>
    /// A pipe or duct segment takes its flow from the section. A family instance takes the highest
    /// flow among its connectors in the requested domain: connectors with flows 0.5 and 1.2 sort
    /// ascending, so LastOrDefault gives 1.2. Any other element, and a segment with no section,
    /// falls to the FamilyInstance check and leaves the column unset.
    /// </summary>
    private static void SetFlow(
      this SectionReportRow row,
      Element element,
      Autodesk.Revit.DB.Mechanical.MEPSection section,
      MepDomain domain,
      UnitFormat format)
    {
      double flow = 0.0;
      if (element is MEPCurve && section != null)
      {
        flow = section.Flow;
      }
      else
      {
        if (!(element is FamilyInstance))
          return;
        flow = element.GetConnectors().Where<Connector>((Func<Connector, bool>) (c => c.Domain == domain.ToDomain())).OrderBy<Connector, double>((Func<Connector, double>) (c => c.Flow)).LastOrDefault<Connector>()?.Flow ?? 0.0;
      }
      // A flow of exactly zero is treated as no value, so a real zero flow also leaves the column
      // blank.
      if (flow == 0.0)
        return;
      row.Flow = CategoryCollections.FormatValue(GeometryConverter.ConvertFromInternal(flow, format.UnitId), format.SpecId, element.Document);
    }

    /// <summary>
    /// Piping maps to Flow and Hvac to AirFlow; any other domain passes a null spec to
    /// UnitFormatProvider.
    /// </summary>
    private static UnitFormat GetFlowFormat(this Document document, MepDomain domain)
    {
      ForgeTypeId input = null;
      if (domain == MepDomain.Piping)
        input = SpecTypeId.Flow;
      else if (domain == MepDomain.Hvac)
        input = SpecTypeId.AirFlow;
      return UnitFormatProvider.GetFormat(input, document);
    }

    /// <summary>
    /// Same domain mapping as GetFlowFormat, using the piping or HVAC pressure spec.
    /// </summary>
    private static UnitFormat GetPressureFormat(this Document document, MepDomain domain)
    {
      ForgeTypeId input = null;
      if (domain == MepDomain.Piping)
        input = SpecTypeId.PipingPressure;
      else if (domain == MepDomain.Hvac)
        input = SpecTypeId.HvacPressure;
      return UnitFormatProvider.GetFormat(input, document);
    }

    private static UnitFormat GetLengthFormat(this Document document) => UnitFormatProvider.GetFormat(SpecTypeId.Length, document);

    private static UnitFormat GetAngleFormat(this Document document) => UnitFormatProvider.GetFormat(SpecTypeId.Angle, document);

    /// <summary>
    /// Two built-in parameters are tried in turn, and a NaN result counts as missing. Unlike the
    /// other columns, the value is formatted from the format's accuracy and rounding and not
    /// through the spec id.
    /// </summary>
    private static void SetPressureDrop(this SectionReportRow row, Element element, MepDomain domain, UnitFormat format)
    {
      double pressureDrop = element.GetParameterDouble((BuiltInParameter) (-1114108), false);
      if (double.IsNaN(pressureDrop))
        pressureDrop = element.GetParameterDouble((BuiltInParameter) (-1140282), false);
      if (double.IsNaN(pressureDrop))
        return;
      row.PressureDrop = WpfExtensions.FormatValue(GeometryConverter.ConvertFromInternal(pressureDrop, format.UnitId), format.Accuracy, format.Rounding, 4);
    }

    /// <summary>
    /// Only MEPCurve elements get dimensions. Rectangular profiles fill Width and Height, plus the
    /// aspect ratio on duct rows; round profiles fill Diameter; any other profile leaves all three
    /// blank.
    /// </summary>
    private static void SetDimensions(this SectionReportRow row, Element element, UnitFormat format)
    {
      if (!(element is MEPCurve mepCurve))
        return;
      if (mepCurve.GetProfileType(null) == ConnectorProfileType.Rectangular)
      {
        double length1 = mepCurve.Width;
        double length2 = mepCurve.Height;
        double width = GeometryConverter.ConvertFromInternal(length1, format.UnitId);
        double height = GeometryConverter.ConvertFromInternal(length2, format.UnitId);
        // The ratio always divides the larger side by the smaller, so it is at least 1: 400 × 200
        // gives 2, and so does 200 × 400.
        double num = width > height ? width / height : height / width;
        row.Width = CategoryCollections.FormatValue(width, format.SpecId, element.Document);
        row.Height = CategoryCollections.FormatValue(height, format.SpecId, element.Document);
        if (row is DuctReportRow)
          (row as DuctReportRow).AspectRatio = Cloner.Round(num, 2.0);
      }
      else if (mepCurve.GetProfileType(null) == ConnectorProfileType.Round)
      {
        double diameter = mepCurve.Diameter;
        double convertedDiameter = GeometryConverter.ConvertFromInternal(diameter, format.UnitId);
        row.Diameter = CategoryCollections.FormatValue(convertedDiameter, format.SpecId, element.Document);
      }
    }

    /// <summary>
    /// Length is the part of the section's length that belongs to this element id, so it needs a
    /// section; without one the column stays blank.
    /// </summary>
    private static void SetLength(
      this SectionReportRow row,
      Element element,
      Autodesk.Revit.DB.Mechanical.MEPSection section,
      UnitFormat format)
    {
      if (section == null)
        return;
      double segmentLength = section.GetSegmentLength(element.Id);
      double length = GeometryConverter.ConvertFromInternal(segmentLength, format.UnitId);
      row.Length = CategoryCollections.FormatValue(length, format.SpecId, element.Document);
    }

    /// <summary>
    /// Only a null result is skipped; an empty string is still written to the column.
    /// </summary>
    private static void SetSystemAbbreviation(this SectionReportRow row, Element element)
    {
      string abbreviation = element.GetParameterString((BuiltInParameter) (-1114240));
      if (abbreviation == null)
        return;
      row.SystemAbbreviation = abbreviation;
    }

    /// <summary>
    /// Each connector of the element is checked against every connector of the previous and the
    /// next element. The first connector found joined to the previous element is kept as
    /// previousConnector, and the first joined to the next element as nextConnector; once a side is
    /// found its inner search is skipped. The shape text is the name of the connector's Shape enum
    /// value.
    /// </summary>
    private static void SetConnectorInfo(
      this DuctReportRow row,
      Element element,
      Element previousElement,
      Element nextElement,
      UnitFormat angleFormat)
    {
      Connector previousConnector = null;
      Connector nextConnector = null;
      string shortDescription1 = null;
      string shortDescription2 = null;
      foreach (Connector connector1 in element.GetConnectors())
      {
        if (previousElement != null && previousConnector == null)
        {
          foreach (Connector connector2 in previousElement.GetConnectors())
          {
            if (connector1.IsConnectedTo(connector2))
            {
              previousConnector = connector1;
              shortDescription1 = previousConnector.Shape.ToString();
              break;
            }
          }
        }
        if (nextElement != null && nextConnector == null)
        {
          foreach (Connector connector3 in nextElement.GetConnectors())
          {
            if (connector1.IsConnectedTo(connector3))
            {
              nextConnector = connector1;
              shortDescription2 = nextConnector.Shape.ToString();
              break;
            }
          }
        }
      }
      // With both sides found the text is previous shape, separator, next shape; with only the
      // previous side it is that shape alone; otherwise it is the next side's shape, or null when
      // neither side was found.
      string str;
      if (previousConnector == null)
        str = shortDescription2;
      else
        str = nextConnector == null ? shortDescription1 : shortDescription1 + StringTable.ShapeSeparator() + shortDescription2;
      // The angle is measured between the Z axes of the two connectors' coordinate systems, so it
      // exists only when both sides were found and otherwise stays unset.
      if (previousConnector != null && nextConnector != null)
      {
        double angle = previousConnector.CoordinateSystem.BasisZ.AngleTo(nextConnector.CoordinateSystem.BasisZ);
        double convertedAngle = GeometryConverter.ConvertFromInternal(angle, angleFormat.UnitId);
        row.Angle = CategoryCollections.FormatValue(convertedAngle, angleFormat.SpecId, element.Document);
      }
      row.ConnectorShapes = str;
    }

    /// <summary>
    /// A blank path writes nothing. The store is given the folder and the file name separately, and
    /// the column spec is named after the ReportKind member.
    /// </summary>
    private static void ExportReport(this List<SectionReportRow> rows, string filePath, bool openAfterExport, ReportKind kind)
    {
      if (string.IsNullOrWhiteSpace(filePath))
        return;
      try
      {
        ExcelWorkbookStore store = new ExcelWorkbookStore(new ValueSettings()
        {
          Path = Path.GetDirectoryName(filePath),
          Host = Path.GetFileName(filePath)
        });
        ColumnSpec input = new ColumnSpec();
        input.Name = kind.ToString();
        store.ApplyTags(rows, StringTable.GetString1(), Scope.Worksheet, input);
        // Opening has its own try block, so a file that was written but cannot be opened shows the
        // open-error dialog with the path, not the export error.
        if (!openAfterExport)
          return;
        try
        {
          // UseShellExecute hands the path to the operating system, which opens it with the
          // program linked to its file type.
          System.Diagnostics.Process.Start(new ProcessStartInfo()
          {
            FileName = filePath,
            UseShellExecute = true
          });
        }
        catch (Exception ex)
        {
          TaskDialog.Show(StringTable.OpenFileErrorTitle(), StringTable.OpenFileErrorPrefix() + filePath + StringTable.OpenFileErrorSuffix() + ex.Message);
        }
      }
      catch (Exception ex)
      {
        TaskDialog.Show(StringTable.ExportErrorTitle(), StringTable.ExportErrorPrefix() + ex.Message);
      }
    }

    /// <summary>
    /// Piping wins over HVAC: if any element has any piping connector the result is Piping, even
    /// when others are HVAC. HVAC is chosen only when no piping connector exists at all, and None
    /// when neither is found or the list is empty.
    /// </summary>
    private static MepDomain GetDomain(this List<Element> elements)
    {
      return elements.Any<Element>((Func<Element, bool>) (e => e.GetConnectors().Any<Connector>((Func<Connector, bool>) (c => c.Domain == Domain.DomainPiping)))) ? MepDomain.Piping : (elements.Any<Element>((Func<Element, bool>) (e => e.GetConnectors().Any<Connector>((Func<Connector, bool>) (c => c.Domain == Domain.DomainHvac)))) ? MepDomain.Hvac : MepDomain.None);
    }

    /// <summary>
    /// The command loads damper rules, resolves each rule's primary and secondary symbols, and then
    /// places dampers for every rule in one transaction group. If the user passed no elements,
    /// every duct element collected from the document is used.
    /// </summary>
    [ToolName("Fire Damper")]
    [ToolIcon("PlaceFireDamper.png")]
    [MessageParts(new MessagePart[] {MessagePart.FireDamper})]
    [ButtonLabel("Fire Damper", "")]
    [ElementInput("mepElements", new BuiltInCategory[] {BuiltInCategory.OST_DuctCurves, BuiltInCategory.OST_DuctFitting, BuiltInCategory.OST_DuctAccessory})]
    [ToolCommand]
    [HelpUrl("https://docs.example/sites/DesignTechnology/SitePages/MEP-Tools.aspx#fire-damper-placement")]
    public static CommandResult<PlacedElementInfo> PlaceFireDampers(Document document, List<Element> mepElements)
    {
      // With no rules the command logs an error and returns null before any transaction is opened.
      FireDamperSettings settings = FirePlacementData.LoadDamperSettings();
      if (settings.Rules.Count == 0)
      {
        Logger.LogError(StringTable.NoRulesConfigured());
        return null;
      }
      // Symbols are resolved for all rules before the transaction group starts, so a rule with no
      // usable family stops the command before the model is changed.
      Dictionary<FireDamperRule, (List<FamilySymbol>, List<FamilySymbol>)> dictionary = new Dictionary<FireDamperRule, (List<FamilySymbol>, List<FamilySymbol>)>();
      foreach (FireDamperRule rule in settings.Rules)
      {
        List<FamilySymbol> primarySymbols;
        List<FamilySymbol> secondarySymbols;
        // Single mode reads one primary and one secondary family name, each giving at most one
        // symbol. Other modes read name lists, drop names that do not resolve, and treat a null
        // list as empty.
        if (rule.Mode == DamperSelectionMode.Single)
        {
          if (!string.IsNullOrEmpty(rule.PrimaryFamily))
          {
            FamilySymbol symbol = FirePlacementTools.FindFamilySymbol(rule.PrimaryFamily, document, MepDomain.Hvac);
            if (symbol != null)
              primarySymbols = new List<FamilySymbol>()
              {
                symbol
              };
            else
              primarySymbols = new List<FamilySymbol>();
          }
          else
            primarySymbols = new List<FamilySymbol>();
          if (!string.IsNullOrEmpty(rule.SecondaryFamily))
          {
            FamilySymbol symbol = FirePlacementTools.FindFamilySymbol(rule.SecondaryFamily, document, MepDomain.Hvac);
            if (symbol != null)
              secondarySymbols = new List<FamilySymbol>()
              {
                symbol
              };
            else
              secondarySymbols = new List<FamilySymbol>();
          }
          else
            secondarySymbols = new List<FamilySymbol>();
        }
        else
        {
          List<FamilySymbol> list1;
          if (rule.PrimaryFamilies == null)
          {
            list1 = null;
          }
          else
          {
            list1 = rule.PrimaryFamilies.Select<string, FamilySymbol>(name => FirePlacementTools.FindFamilySymbol(name, document, MepDomain.Hvac)).Where<FamilySymbol>((Func<FamilySymbol, bool>) (s => s != null)).ToList<FamilySymbol>();
          }
          primarySymbols = list1 ?? new List<FamilySymbol>();
          List<FamilySymbol> list2;
          if (rule.SecondaryFamilies == null)
          {
            list2 = null;
          }
          else
          {
            list2 = rule.SecondaryFamilies.Select<string, FamilySymbol>(name => FirePlacementTools.FindFamilySymbol(name, document, MepDomain.Hvac)).Where<FamilySymbol>((Func<FamilySymbol, bool>) (s => s != null)).ToList<FamilySymbol>();
          }
          secondarySymbols = list2 ?? new List<FamilySymbol>();
        }
        // A rule needs at least one resolved symbol on either side; otherwise the whole command
        // logs the rule name and returns null.
        if (primarySymbols.Count == 0 && secondarySymbols.Count == 0)
        {
          Logger.LogError(StringTable.RulePrefix() + rule.Name + StringTable.NoFamilyFoundSuffix());
          return null;
        }
        // Copies of both lists go to ActivateSymbols, while the lists stored in the dictionary are
        // the ones later passed to PlaceAtIntersections.
        FirePlacementTools.ActivateSymbols(primarySymbols.ToList<FamilySymbol>());
        FirePlacementTools.ActivateSymbols(secondarySymbols.ToList<FamilySymbol>());
        dictionary[rule] = (primarySymbols, secondarySymbols);
      }
      if (mepElements.Count == 0)
        mepElements = FirePlacementData.CollectDuctElements(document, null, true, true, false);
      // Both shared static fields are reset here, before placement starts; eC becomes a new list
      // that the result returns as Items.
      FirePlacementTools.ec.Clear();
      FirePlacementTools.eC = new List<PlacedElementInfo>();
      using (TransactionGroup transactionGroup = new TransactionGroup(document, StringTable.PlaceFireDampersTransaction()))
      {
        transactionGroup.Start();
        // Rules run in settings order and each one filters the full mepElements list, so an
        // element that matches two rules is processed once for each of them.
        foreach (FireDamperRule key in settings.Rules)
        {
          (List<FamilySymbol> primarySymbols, List<FamilySymbol> secondarySymbols) valueTuple;
          if (!dictionary.TryGetValue(key, out valueTuple))
          {
            Logger.LogError(StringTable.RulePrefix() + key.Name + StringTable.MissingRuleSuffix());
          }
          else
          {
            List<FamilySymbol> primarySymbols = valueTuple.primarySymbols;
            List<FamilySymbol> secondarySymbols = valueTuple.secondarySymbols;
            List<Element> elements = mepElements.FilterElements(key.ElementFilter);
            // Host elements are collected again for each rule from that rule's own host filter.
            List<Element> hosts = ElementQueries.CollectElements(document, key.HostFilter, true, true, false);
            ProgressReporter progress = AppState.Current.Progress;
            progress.Start(StringTable.PlacingDampersPrefix() + key.Name + StringTable.Text490(), elements.Count<Element>(), StringTable.ProgressCaption());
            foreach (Element element in elements)
            {
              // Cancelling rolls back the whole group, including dampers placed for earlier rules,
              // and returns null instead of a partial result.
              if (progress.Step(null) == ProgressStatus.Cancelled)
              {
                progress.Finish();
                transactionGroup.RollBack();
                return null;
              }
              // Damper placement passes the symbol lists and the rule's mode and leaves the collar
              // symbol and type id null; the collar command passes the opposite set.
              FirePlacementTools.PlaceAtIntersections(element, hosts, MepDomain.Hvac, primarySymbols, secondarySymbols, null, null, new DamperSelectionMode?(key.Mode));
            }
            progress.Finish();
          }
        }
        // Assimilate merges every transaction in the group into one, so the whole run undoes as a
        // single step.
        transactionGroup.Assimilate();
      }
      return new CommandResult<PlacedElementInfo>()
      {
        Message = StringTable.FireDampersPlaced(),
        Items = FirePlacementTools.eC
      };
    }

    /// <summary>
    /// The command checks every collar rule first; the first rule whose family cannot be found, or
    /// whose TypeId is null, is logged and ends the command with null before any change. Without
    /// input elements, every pipe element collected from the document is used.
    /// </summary>
    [ToolName("Fire Collar")]
    [HelpUrl("https://docs.example/sites/DesignTechnology/SitePages/MEP-Tools.aspx#fire-collar-placement")]
    [MessageParts(new MessagePart[] {MessagePart.FireCollar})]
    [ButtonLabel("Fire Collar", "")]
    [ToolIcon("PlaceFireCollar.png")]
    [ElementInput("mepElements", new BuiltInCategory[] {BuiltInCategory.OST_PipeCurves, BuiltInCategory.OST_PipeFitting, BuiltInCategory.OST_PipeAccessory})]
    [ToolCommand]
    public static CommandResult<PlacedElementInfo> PlaceFireCollars(Document document, List<Element> mepElements)
    {
      FireCollarSettings settings = FirePlacementData.LoadCollarSettings();
      if (settings.Rules.Count == 0)
      {
        Logger.LogError(StringTable.NoRulesConfigured());
        return null;
      }
      foreach (FireCollarRule rule in settings.Rules)
      {
        if (FirePlacementTools.FindFamilySymbol(rule.FamilyName, document, MepDomain.Piping) == null)
        {
          Logger.LogError(StringTable.RulePrefix() + rule.Name + StringTable.CollarFamilyMissingSuffix());
          return null;
        }
        if (rule.TypeId == null)
        {
          Logger.LogError(StringTable.RulePrefix() + rule.Name + StringTable.CollarTypeMissingSuffix());
          return null;
        }
      }
      if (mepElements.Count == 0)
        mepElements = FirePlacementData.CollectPipeElements(document, null, true, true, false);
      FirePlacementTools.ec.Clear();
      FirePlacementTools.eC = new List<PlacedElementInfo>();
      using (TransactionGroup transactionGroup = new TransactionGroup(document, StringTable.PlaceFireCollarsTransaction()))
      {
        transactionGroup.Start();
        foreach (FireCollarRule rule in settings.Rules)
        {
          // The symbol is looked up again here; the check above already returned if this lookup
          // gives null for any rule.
          FamilySymbol symbol = FirePlacementTools.FindFamilySymbol(rule.FamilyName, document, MepDomain.Piping);
          List<Element> elements = mepElements.FilterElements(rule.ElementFilter);
          List<Element> hosts = ElementQueries.CollectElements(document, rule.HostFilter, true, true, false);
          ProgressReporter progress = AppState.Current.Progress;
          progress.Start(StringTable.PlacingCollarsPrefix() + rule.Name + StringTable.Text490(), elements.Count<Element>(), StringTable.ProgressCaption());
          foreach (Element element in elements)
          {
            if (progress.Step(null) == ProgressStatus.Cancelled)
            {
              progress.Finish();
              // As with dampers, cancelling discards collars placed by earlier rules as well.
              transactionGroup.RollBack();
              return null;
            }
            FirePlacementTools.PlaceAtIntersections(element, hosts, MepDomain.Piping, null, null, symbol, rule.TypeId, null);
          }
          progress.Finish();
        }
        transactionGroup.Assimilate();
      }
      return new CommandResult<PlacedElementInfo>()
      {
        Message = StringTable.FireCollarsPlaced(),
        Items = FirePlacementTools.eC
      };
    }

    /// <summary>
    /// Returns the elements from the input list that also match the rule's filter, by running the
    /// filter with an added rule that limits matches to the input ids. An empty input returns an
    /// empty list without querying the document.
    /// </summary>
    private static List<Element> FilterElements(this List<Element> elements, ElementFilterDefinition filter)
    {
      if (elements.Count == 0)
        return new List<Element>();
      HashSet<long> longSet = elements.Select<Element, long>((Func<Element, long>) (e => e.Id.Value)).ToHashSet<long>();
      // The filter is deep-cloned so that adding the id rule does not change the rule's stored
      // filter, which is used again for later runs.
      CompositeFilter input = Cloner.DeepClone<ElementFilterDefinition>(filter) as CompositeFilter;
      input.Rules.Add(new IdFilterRule()
      {
        Ids = longSet
      });
      // The query runs against the document of the first element, so all input elements are taken
      // to share one document.
      Document document = elements[0].Document;
      return ElementQueries.CollectElements(document, input, true, true, false);
    }
  }
}
