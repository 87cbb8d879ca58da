using System.Linq;
using Autodesk.Revit.DB;
using RevitExtensions;
using Xunit;

namespace Tests.Part001
{
    /// <summary>Ids by a rule node (ElementExtensions.ElementIds ResolveElementIds → GetElementIdsByRule / GetFilteredElementIds) on a stand-in document.</summary>
    public class Part001HostRuleIdTests
    {
        [Fact]
        public void A_condition_rule_and_a_parameter_rule_find_the_elements_that_pass_them_within_the_scope()
        {
            var document = new Document();
            var marked = document.AddElement(new Element(document));
            marked.AddParameter("Mark", StorageType.String, "A");
            var plain = document.AddElement(new Wall(document));
            var all = new Preferences.ResourceHolder { Resource = new App.Graph.Placeholder() };

            // A condition every element passes (no graph node under a flag): each element, limited to the scope.
            var ids = all.ResolveElementIds(document).ToList();
            Assert.Contains(marked.Id, ids);
            Assert.Contains(plain.Id, ids);
            Assert.Equal(new[] { plain.Id }, all.ResolveElementIds(document, scope: new[] { plain.Id }));
            Assert.Empty(all.ResolveElementIds(document, scope: new ElementId[0]));

            // The parameter rule: elements holding the named parameter, or lacking it when not pinned.
            var withMark = new Preferences.NoteProfile { Note = "Mark", IsPinned = true }.ResolveElementIds(document).ToList();
            Assert.Contains(marked.Id, withMark);
            Assert.DoesNotContain(plain.Id, withMark);
            var withoutMark = new Preferences.NoteProfile { Note = "Mark" }.ResolveElementIds(document).ToList();
            Assert.Contains(plain.Id, withoutMark);
            Assert.DoesNotContain(marked.Id, withoutMark);
        }
    }
}
