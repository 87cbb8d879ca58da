// Stand-in for the host's API: failure handling at the end of a transaction. A FailuresAccessor
// holds the failure messages of one transaction (the stand-in host or a test posts them); warnings
// can be deleted and failures resolved; the preprocessor or the FailuresProcessing handler says how
// the transaction goes on. Called members only.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum FailureSeverity { None = 0, Warning = 1, Error = 2, DocumentCorruption = 3 }

    public enum FailureProcessingResult { Continue = 0, ProceedWithCommit = 1, WaitForUserInput = 2, ProceedWithRollBack = 3 }

    public enum FailureResolutionType { Invalid = -1, Default = 0, MoveElements = 1, DeleteElements = 2, DetachElements = 3, SetValue = 4, SaveDocument = 5 }

    public interface IFailuresPreprocessor
    {
        FailureProcessingResult PreprocessFailures(FailuresAccessor failuresAccessor);
    }

    /// <summary>One failure of a transaction: severity, text, failing elements and its resolution, if any.</summary>
    public class FailureMessageAccessor
    {
        private readonly string description;
        private readonly List<ElementId> failingElements;

        public FailureMessageAccessor(FailureSeverity severity, string description, IEnumerable<ElementId> failingElements = null,
            FailureResolutionType resolution = FailureResolutionType.Invalid, string resolutionCaption = null)
        {
            Severity = severity;
            this.description = description ?? string.Empty;
            this.failingElements = failingElements?.ToList() ?? new List<ElementId>();
            Resolution = resolution;
            ResolutionCaption = resolutionCaption ?? string.Empty;
        }

        internal FailureSeverity Severity { get; }
        internal FailureResolutionType Resolution { get; }
        internal string ResolutionCaption { get; }

        public FailureSeverity GetSeverity() => Severity;
        public string GetDescriptionText() => description;
        public ICollection<ElementId> GetFailingElementIds() => failingElements.ToList();
        public bool HasResolutions() => Resolution != FailureResolutionType.Invalid;
        public string GetDefaultResolutionCaption() => ResolutionCaption;
        public FailureResolutionType GetCurrentResolutionType() => Resolution;
    }

    /// <summary>The failures of one transaction; deleted warnings and resolved failures leave the list.</summary>
    public class FailuresAccessor
    {
        private readonly List<FailureMessageAccessor> messages;

        public FailuresAccessor(Document document, string transactionName, IEnumerable<FailureMessageAccessor> messages)
        {
            Document = document;
            TransactionName = transactionName ?? string.Empty;
            this.messages = messages?.ToList() ?? new List<FailureMessageAccessor>();
        }

        internal Document Document { get; }
        internal string TransactionName { get; }

        /// <summary>Elements deleted by resolutions of the delete-elements kind.</summary>
        public List<ElementId> DeletedElementIds { get; } = new List<ElementId>();

        public Document GetDocument() => Document;
        public string GetTransactionName() => TransactionName;
        public IList<FailureMessageAccessor> GetFailureMessages() => messages.ToList();

        public void DeleteWarning(FailureMessageAccessor failure)
        {
            if (failure.GetSeverity() != FailureSeverity.Warning) throw new Autodesk.Revit.Exceptions.ArgumentException("The failure is not a warning.");
            messages.Remove(failure);
        }

        public void DeleteAllWarnings() => messages.RemoveAll(m => m.GetSeverity() == FailureSeverity.Warning);

        public void ResolveFailure(FailureMessageAccessor failure)
        {
            if (!failure.HasResolutions()) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The failure has no resolution.");
            if (failure.GetCurrentResolutionType() == FailureResolutionType.DeleteElements && Document != null)
            {
                var ids = failure.GetFailingElementIds().Where(id => Document.GetElement(id) != null).ToList();
                if (ids.Count > 0) DeletedElementIds.AddRange(Document.Delete(ids));
            }
            messages.Remove(failure);
        }
    }
}

namespace Autodesk.Revit.DB.Events
{
    public class FailuresProcessingEventArgs : RevitAPIEventArgs
    {
        private readonly FailuresAccessor accessor;
        private FailureProcessingResult result = FailureProcessingResult.Continue;

        public FailuresProcessingEventArgs(FailuresAccessor accessor) { this.accessor = accessor; }

        public FailuresAccessor GetFailuresAccessor() => accessor;
        public FailureProcessingResult GetProcessingResult() => result;
        public void SetProcessingResult(FailureProcessingResult value) => result = value;
    }
}
