using App.RebarGeometry;
using Autodesk.Revit.DB;
using Diagram.Model;
using Xunit;
using ElementNode = Diagram.Model.ElementNode;

namespace Tests.Part001
{
    public class Part001TagViewTests
    {
        /// The leader steps (ResetLeaderElbow) test a layer or cell node's label: shown when the
        /// owner's block holds an enabled range of the node's kind.
        [Fact]
        public void LayerAndCellNodesShowTheirLabelWhenTheirKindRangeIsEnabled()
        {
            Element2 Owner(bool enabled)
            {
                var block = new Block2();
                block.Items.Add(new RangeSettings { Context = new Reading { Kind = SharedKindP.Kind1, IsValid = enabled } });
                return new Element2 { Block = block };
            }

            Assert.True(ElementExtensions.IsLabelShown((ElementNode)new Layer { Rule = SharedKindL.Kind1, Owner = Owner(true) }));
            Assert.True(ElementExtensions.IsLabelShown((ElementNode)new Cell2 { Profile = SharedKindO.Kind1, Owner = Owner(true) }));
            Assert.False(ElementExtensions.IsLabelShown((ElementNode)new Layer { Rule = SharedKindL.Kind1, Owner = Owner(false) }));
        }

        /// Before a view is exported its transparent category and filter overrides are made
        /// opaque and its template detached; restoring puts all three back.
        [Fact]
        public void ViewOverridesAreClearedForExportAndRestored()
        {
            var doc = new Document("views");
            var template = doc.AddElement(new ViewPlan(doc) { IsTemplate = true });
            var view = doc.AddElement(new ViewPlan(doc) { ViewTemplateId = template.Id });
            var walls = Category.GetCategory(doc, BuiltInCategory.OST_Walls).Id;
            var filter = new ElementId(77);
            view.SetCategoryOverrides(walls, new OverrideGraphicSettings().SetSurfaceTransparency(40));
            view.SetFilterOverrides(filter, new OverrideGraphicSettings().SetSurfaceTransparency(60));

            var saved = view.SaveViewOverrides();
            Assert.Equal(0, view.GetCategoryOverrides(walls).Transparency);
            Assert.Equal(0, view.GetFilterOverrides(filter).Transparency);
            Assert.Equal(ElementId.InvalidElementId, view.ViewTemplateId);

            view.RestoreViewOverrides(saved);
            Assert.Equal(40, view.GetCategoryOverrides(walls).Transparency);
            Assert.Equal(60, view.GetFilterOverrides(filter).Transparency);
            Assert.Equal(template.Id, view.ViewTemplateId);
        }
    }
}
