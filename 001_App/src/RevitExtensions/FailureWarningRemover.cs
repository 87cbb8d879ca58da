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
            
            // Only messages of warning severity are passed to DeleteWarning; errors are left
            // for Revit to handle, and the list is read once before deleting begins.
            foreach (var faMessage in faMessages) {
                if (faMessage.GetSeverity() == FailureSeverity.Warning)
                    accessor.DeleteWarning(faMessage);
            }
            
            // Continue lets the commit go on after the deletions.
            return FailureProcessingResult.Continue;
        }
    }
}
