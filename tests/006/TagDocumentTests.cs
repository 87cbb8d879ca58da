using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.DB;
using RevitTagging;
using Xunit;

/// <summary>
/// The review's document-wide run (TagExtensions3.TagDocumentElements). Under Mono the run itself
/// cannot load: its no-scale message names WPF's MessageBoxImage. So the test takes its last
/// steps on a stand-in plan view as the run joins them after the plan: RemoveUnmatchedTags keeps
/// the view's tags whose element the plan has a centre for, CollectTagReferences gives each kept
/// tag a record (head, its element as centre, a leader's outline).
/// </summary>
[Collection("Licence server")]
public class Part006TagDocumentTests
{
    private readonly Host.HostSession session = new Host.HostSession();
    private readonly Document doc;
    private readonly ViewPlan view;

    public Part006TagDocumentTests()
    {
        Record.Exception(() => new Fentetor.App().OnStartup(session.ControlledApplication));
        doc = session.OpenStandInDocument();
        view = doc.AddElement(new ViewPlan(doc) { Scale = 100 });
        doc.ActiveView = view;
    }

    private Element Add(BuiltInCategory category, XYZ point) => doc.AddElement(new FamilyInstance(doc)
    {
        Category = Category.GetCategory(doc, category),
        Location = new LocationPoint(point),
    });

    private IndependentTag Tag(Element element, XYZ head) => doc.AddElement(new IndependentTag(doc, view, head, new Reference(element)));

    private static object Step(string name, params object[] args) =>
        typeof(TagExtensions3).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args);

    [Fact]
    public void The_review_keeps_the_tags_of_planned_elements_with_a_record_each()
    {
        var chair = Add(BuiltInCategory.OST_Furniture, new XYZ(0, 0, 0));
        var door = Add(BuiltInCategory.OST_Doors, new XYZ(12, 0, 0));
        var chairTag = Tag(chair, new XYZ(0, 2, 0));
        chairTag.HasLeader = true;
        var doorTag = Tag(door, new XYZ(12, 2, 0));
        var settings = new ElementModel.TagSettings();
        settings.GetContext().SetView(view);
        var filterSet = new App.Codes.FilterSet { Criteria = settings, Appearance = KeyHelpers.ActiveViewAccessor.CollectTags(null, settings) };
        // The plan covers the chair only.
        var centers = new Dictionary<ElementModel.ElementKey, ScheduleModel.CenterBase>
        {
            [new ElementModel.ElementKey(chair.Id.Value)] = new ScheduleModel.CenterBase(chair, new XYZ(0, 0, 0)),
        };

        Step("RemoveUnmatchedTags", filterSet, centers);
        var references = (List<ScheduleModel.ReferenceBase>)Step("CollectTagReferences", doc, filterSet.Appearance, settings, centers);

        Assert.Equal(new[] { chairTag.Id }, filterSet.Appearance.GetTags().Select(t => t.Id));
        Assert.Equal(new[] { chair.Id }, filterSet.Appearance.GetElementIds());
        var record = Assert.IsType<ElementModel.TagRecord>(Assert.Single(references));
        Assert.Equal(chairTag.Id, record.GetElementId());
        Assert.Equal(chair.Id, record.GetCenters().Single().GetElement().Id);
        Assert.Equal(new[] { 2d, 0d }, record.GetPathList().Select(p => ElementHelpers.VectorConverter.ToXyz(p).Y));
    }
}
