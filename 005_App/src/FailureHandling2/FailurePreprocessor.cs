using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FailureHandling2
{
    public class FailurePreprocessor : Autodesk.Revit.DB.IFailuresPreprocessor
    {
        public Autodesk.Revit.DB.FailureProcessingResult PreprocessFailures(Autodesk.Revit.DB.FailuresAccessor failuresAccessor)
        {
            System.Collections.Generic.IList<Autodesk.Revit.DB.FailureMessageAccessor> failureMessages = failuresAccessor.GetFailureMessages();
            // An empty failure list returns Continue, so the transaction carries on unchanged.
            if (!failureMessages.Any<Autodesk.Revit.DB.FailureMessageAccessor>())
            {
                return Autodesk.Revit.DB.FailureProcessingResult.Continue;
            }
            else
            {
                foreach (Autodesk.Revit.DB.FailureMessageAccessor failure in failureMessages)
                {
                    // The description is lowercased before matching and Contains is
                    // case-sensitive, so a keyword in Keywords only matches if it is itself lowercase.
                    string description = failure.GetDescriptionText().ToLower();
                    if (App.Collections2.ExportNameList.Keywords.Any(keyword => description.Contains(keyword)))
                    {
                        Autodesk.Revit.DB.FailureSeverity failureSeverity = failure.GetSeverity();
                        if (failureSeverity == Autodesk.Revit.DB.FailureSeverity.Warning)
                        {
                            failuresAccessor.DeleteWarning(failure);
                            // Returns on the first handled failure, so later failures in this list
                            // are not examined in this call.
                            return Autodesk.Revit.DB.FailureProcessingResult.ProceedWithCommit;
                        }
                        // A matching failure of any other severity is left alone, and the loop
                        // moves on to the next failure.
                        if (failureSeverity == Autodesk.Revit.DB.FailureSeverity.Error)
                        {
                            failuresAccessor.ResolveFailure(failure);
                            return Autodesk.Revit.DB.FailureProcessingResult.ProceedWithCommit;
                        }
                    }
                }
                return Autodesk.Revit.DB.FailureProcessingResult.Continue;
            }
        }
    }
}
