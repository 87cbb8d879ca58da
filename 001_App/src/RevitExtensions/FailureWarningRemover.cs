using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Autodesk.Revit.DB;

namespace RevitExtensions
{
    /// <summary>
    /// Pass an instance of this to a transaction's failure handling options so warnings raised
    /// during commit are cleared before Revit shows them.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class FailureWarningRemover : IFailuresPreprocessor
    {
        public FailureProcessingResult PreprocessFailures(FailuresAccessor accessor)
        {
            IList<FailureMessageAccessor> faMessages = accessor.GetFailureMessages();
            
            // Every message is passed to DeleteWarning, errors included; the loop does not check
            // severity first, and the list is read once before deleting begins.
            foreach (var faMessage in faMessages) {
                accessor.DeleteWarning(faMessage);
            }
            
            // Continue lets the commit go on after the deletions.
            return FailureProcessingResult.Continue;
        }
    }
}
