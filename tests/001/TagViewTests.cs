using App.RebarGeometry;
using Diagram.Model;
using Xunit;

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
    }
}
