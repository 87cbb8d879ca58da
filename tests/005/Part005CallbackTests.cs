using System.Collections.Generic;
using App.Lookups;
using App.Positions;
using Autodesk.Revit.DB;
using LinkSelection;
using Autodesk.Revit.UI;
using Xunit;

namespace Tests.Part005
{
    public class Part005CallbackTests
    {
        private class Request : ExternalRequestHandler<string>
        {
            public readonly List<string> Runs = new List<string>();
            public override void Execute(UIApplication app, string args) => Runs.Add(args);
        }

        /// <summary>A request raised twice before the host's idle runs once, with the latest arguments, which are then cleared.</summary>
        [Fact]
        public void ExternalRequestRunsOnIdleWithTheLatestArguments()
        {
            var request = new Request();
            var ui = new UIApplication(new Autodesk.Revit.ApplicationServices.Application());
            request.Raise("first");
            request.Raise("second");
            ui.RaiseIdling();
            ui.RaiseIdling();
            Assert.Equal(new[] { "second" }, request.Runs);
        }

        /// <summary>
        /// Link selection filter: only the listed link is accepted, and in it only the
        /// elements the criteria's category rule keeps (the rule runs as a host category filter).
        /// </summary>
        [Fact]
        public void LinkedPickAcceptsListedLinksAndElementsOfTheCriteria()
        {
            var host = new Document("host");
            var linked = new Document("linked");
            var duct = linked.AddElement(new Autodesk.Revit.DB.Mechanical.Duct(linked) { Category = Category.GetCategory(linked, BuiltInCategory.OST_DuctCurves) });
            var wall = linked.AddElement(new Wall(linked) { Category = Category.GetCategory(linked, BuiltInCategory.OST_Walls) });
            var link = host.AddElement(new RevitLinkInstance(host, linked, null));
            var other = host.AddElement(new RevitLinkInstance(host, new Document("other"), null));
            var criteria = new FilterCriteria { CategoryFilter = new FilterRules.IdSetFilter { Ids = { (long)BuiltInCategory.OST_DuctCurves } } };
            var filter = new LinkedInstanceFilter(new[] { link }, criteria);

            Assert.False(filter.AllowElement(other));
            Assert.False(filter.AllowElement(duct));
            Assert.True(filter.AllowElement(link));
            Assert.True(filter.AllowReference(new Reference(link) { LinkedElementId = duct.Id }, null));
            Assert.False(filter.AllowReference(new Reference(link) { LinkedElementId = wall.Id }, null));
        }

        /// <summary>
        /// View-scoped export context: of the views walked, only the scoped one is entered
        /// (not the active one, which the base context enters), so its view-owned elements are
        /// recorded and another view's are not.
        /// </summary>
        [Fact]
        public void ViewScopedExportRecordsOnlyTheScopedView()
        {
            var host = new Document("Host", "host.rvt");
            var active = host.AddElement(new ViewPlan(host));
            var scoped = host.AddElement(new ViewPlan(host));
            host.ActiveView = active;
            var wall = host.AddElement(new Wall(host));
            var noteInActive = host.AddElement(new TextNote(host, active, XYZ.Zero, "a") { OwnerViewId = active.Id });
            var noteInScoped = host.AddElement(new TextNote(host, scoped, XYZ.Zero, "b") { OwnerViewId = scoped.Id });

            var context = new App.Collections2.ViewScopedExportContext(host, null, scoped);
            new CustomExporter(host, context).Export(new List<ElementId> { active.Id, scoped.Id });

            var recorded = context.GetDocumentElementMap()[host];
            Assert.Contains(wall.Id, recorded);
            Assert.Contains(noteInScoped.Id, recorded);
            Assert.DoesNotContain(noteInActive.Id, recorded);
        }

        /// <summary>
        /// Failure preprocessor: with a keyword in the list (standing for its hidden
        /// string-table entry), a matching warning of a transaction is deleted and the commit goes
        /// on, another warning stays; a matching error is resolved; the placeholder keyword, not
        /// lowercase, matches no lowercased description.
        /// </summary>
        [Fact]
        public void FailurePreprocessorDeletesKeywordWarningsAndResolvesKeywordErrors()
        {
            var doc = new Document("host");
            var other = new FailureMessageAccessor(FailureSeverity.Warning, "Lines overlap");
            var matching = new FailureMessageAccessor(FailureSeverity.Warning, "Elements are slightly OFF axis");
            var error = new FailureMessageAccessor(FailureSeverity.Error, "Off axis join", null, FailureResolutionType.Default, "Unjoin");
            var preprocessor = new FailureHandling2.FailurePreprocessor();
            var keywords = App.Collections2.ExportNameList.Keywords;
            var placeholder = new FailuresAccessor(doc, "Place", new[] { matching });
            Assert.Equal(FailureProcessingResult.Continue, preprocessor.PreprocessFailures(placeholder));
            Assert.Single(placeholder.GetFailureMessages());
            try
            {
                App.Collections2.ExportNameList.Keywords = new List<string> { "off axis" };
                var warnings = new FailuresAccessor(doc, "Place", new[] { other, matching });
                Assert.Equal(FailureProcessingResult.ProceedWithCommit, preprocessor.PreprocessFailures(warnings));
                Assert.Equal(new[] { other }, warnings.GetFailureMessages());
                var errors = new FailuresAccessor(doc, "Place", new[] { error });
                Assert.Equal(FailureProcessingResult.ProceedWithCommit, preprocessor.PreprocessFailures(errors));
                Assert.Empty(errors.GetFailureMessages());
            }
            finally
            {
                App.Collections2.ExportNameList.Keywords = keywords;
            }
        }
    }
}
