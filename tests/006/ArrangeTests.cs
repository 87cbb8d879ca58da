using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using App.Codes;
using RevitTagging;
using ScheduleModel;
using Xunit;

/// <summary>
/// The review of a whole document or a selection (TagViewElements, WPF-bound) turns the existing
/// tags into tag models, counts each model's clashes with the others (ArrangeTagGroup) and measures
/// each tagged element's half width (ComputeTagLengths), before the review rows are built from both. The test
/// runs the two private steps on a stand-in plan view as TagViewElements calls them.
/// </summary>
[Collection("Licence server")]
public class Part006ArrangeTests
{
    private static MethodInfo Step(string name) => typeof(TagExtensions2).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static);

    [Fact]
    public void Overlapping_tags_clash_with_each_other_and_elements_are_measured_across_their_direction()
    {
        var session = new Host.HostSession();
        Record.Exception(() => new Fentetor.App().OnStartup(session.ControlledApplication));
        var doc = session.OpenStandInDocument();
        var view = doc.AddElement(new ViewPlan(doc) { Scale = 100 });
        doc.ActiveView = view;
        Fentetor.App.cFe.Document = doc;
        Fentetor.App.cFe.UiDocument = new UIDocument(doc);
        Sessions.ModelRegistry.Instance.Primary = new SettingsModels.SettingsFile();
        var furniture = Category.GetCategory(doc, BuiltInCategory.OST_Furniture);
        var table = doc.AddElement(new FamilyInstance(doc) { Category = furniture, Location = new LocationPoint(XYZ.Zero),
            BoundingBox = new BoundingBoxXYZ { Min = new XYZ(-1, -0.5, 0), Max = new XYZ(1, 0.5, 0) } });
        var bench = doc.AddElement(new FamilyInstance(doc) { Category = furniture, Location = new LocationCurve(Line.CreateBound(new XYZ(2, 0, 0), new XYZ(2, 4, 0))),
            BoundingBox = new BoundingBoxXYZ { Min = new XYZ(1.7, 0, 0), Max = new XYZ(2.3, 4, 0) } });
        var chair = doc.AddElement(new FamilyInstance(doc) { Category = furniture, Location = new LocationPoint(new XYZ(10, 0, 0)) });
        // Heads 1 x 0.5 ft: the first two overlap, the third stands apart.
        var tags = new[] { (table, new XYZ(0, 3, 0)), (bench, new XYZ(0.6, 3.1, 0)), (chair, new XYZ(10, 3, 0)) }
            .Select(pair => doc.AddElement(new IndependentTag(doc, view, pair.Item2, new Reference(pair.Item1)))).ToList();

        // The review's filter and records as the document run leaves them.
        var settings = new ElementModel.ClashSettings();
        settings.GetContext().SetView(view);
        var centers = new[] { table, bench, chair }.Select(e => new CenterBase(e, ((e.Location as LocationPoint)?.Point ?? XYZ.Zero))).ToList();
        var source = new ElementSource();
        centers.ForEach(center => source.Items.Add(new TagElement(center)));
        var filter = new FilterSet { Criteria = settings, Scope = new ItemContext(settings, new List<ElementSource> { source }) };
        var records = KeyHelpers.ActiveViewAccessor.GetTagRecords(tags.Select(t => t.Id).ToList(), settings, null, null,
            Enumerable.Range(0, 3).ToDictionary(i => tags[i].Id, i => new List<CenterBase> { centers[i] })).Values.ToList();
        var models = records.ToTagModels(filter);

        Step("ArrangeTagGroup").Invoke(null, new object[] { models });
        Assert.Equal(new[] { 1, 1, 0 }, models.Select(TagExtensions3.GetLeaderCount));
        Assert.Equal(tags[1].Id, models[0].GetClashes().GetTagClashes().Single().GetElementId());

        var lengths = (Dictionary<ElementId, double>)Step("ComputeTagLengths").Invoke(null, new object[] { doc, tags.Cast<Element>().ToList(), filter });
        // Half of each element's width across its direction: the table's (a point) across the view's
        // right direction, the bench's across its curve; the chair has no width, so no entry.
        Assert.Equal(0.5, lengths[tags[0].Id], 6);
        Assert.Equal(0.3, lengths[tags[1].Id], 6);
        Assert.False(lengths.ContainsKey(tags[2].Id));
    }
}
