using System.Collections.Generic;
using App.Positions;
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

        /// <summary>Job 3: a request raised twice before the host's idle runs once, with the latest arguments, which are then cleared.</summary>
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
    }
}
