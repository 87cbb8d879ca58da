/*
 * Defines Revit external commands that each collect a set of tags, then optional numbers and
 * picked points, and pass a TagPlacementSession built from those tags to one tag-layout operation.
 * The abstract base runs the licence check, calls the subclass's Run with a new WarningCollector,
 * shows the collected warnings and turns cancellation and errors into Revit result codes. Every
 * Run keeps the same order: pick tags, prompt for options, pick points, build the session,
 * execute. Any step that yields null or false ends Run early, and the command still reports
 * Succeeded.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.Exceptions;
using Fentetor;
using Fentetor.AlignTags.Dialogs;
using Fentetor.AlignTags.OptionPrompt;
using LengthTools;
using TagAlignment.Interaction;
using RevitTagging;
using TagAlignment.Operations;
using App.Strings;

namespace Fentetor.AlignTags.Commands {
    /// <summary>
    /// Base for every command below. TransactionMode.Manual means Revit opens no transaction around
    /// Execute, so any model change made by the operations must run inside a transaction they open
    /// themselves.
    /// </summary>
    [Obfuscation(Exclude = true, ApplyToMembers = false)]
    [Autodesk.Revit.Attributes.Transaction(TransactionMode.Manual)]
    public abstract class AlignTagsCommandBase : IExternalCommand {
        public Autodesk.Revit.UI.Result Execute(
            ExternalCommandData commandData,
            ref string message,
            ElementSet elements) {

            // The outer try catches any exception not handled below, including failures in the
            // licence check or while showing warnings, and reports it as Failed.
            try {
                // A result other than Succeeded from the licence check is passed back to Revit
                // unchanged, so Run is never reached and no warnings are shown.
                Autodesk.Revit.UI.Result result = TagExtensions2.RunLicensedCommand(App.cFe, commandData);
                if (result != Autodesk.Revit.UI.Result.Succeeded) {
                    return result;
                }

                // A new collector is made for each invocation. The pickers and the session receive
                // it from Run, and it is shown once at the end under the command's transaction
                // name.
                WarningCollector progress = new WarningCollector();
                try {
                    Run(commandData.Application.ActiveUIDocument, progress);
                } catch (Autodesk.Revit.Exceptions.OperationCanceledException) {
                    // Revit selection calls raise OperationCanceledException when the user
                    // cancels. In that case warnings gathered before the cancel are still shown,
                    // and the result is Cancelled rather than Failed.
                    progress.Show(TransactionName);
                    return Autodesk.Revit.UI.Result.Cancelled;
                }

                // This point is also reached when Run returned early because a dialog, pick or
                // session step gave null or false, so those paths report Succeeded too.
                progress.Show(TransactionName);
                return Autodesk.Revit.UI.Result.Succeeded;

            } catch (Exception e) {
                // Every other exception goes to ReportError and yields Failed; the message
                // out-parameter is never set, so Revit gets no text from it.
                TagExtensions2.ReportError(e, true);
                return Autodesk.Revit.UI.Result.Failed;
            }
        }

        /// <summary>
        /// Each subclass returns a StringTable entry here; it labels the warning display on both
        /// the normal and the cancelled path.
        /// </summary>
        internal abstract string TransactionName { get; }
        /// <summary>
        /// Receives the active UIDocument and the shared collector. An implementation ends by
        /// returning as soon as an input step yields null or false.
        /// </summary>
        internal abstract void Run(UIDocument doc, WarningCollector progress);
    }


    /// <summary>
    /// Picks the tags to change, then one reference tag, and passes both to AlignLeaderToTag.
    /// </summary>
    [Obfuscation(Exclude = true, ApplyToMembers = false)]
    [Autodesk.Revit.Attributes.Transaction(TransactionMode.Manual)]
    public class CopyLeaderStyle : AlignTagsCommandBase {
        internal override string TransactionName => StringTable.LazyString497();
        /// <summary>
        /// Cancelling the first pick returns before the reference-tag prompt is shown.
        /// </summary>
        internal override void Run(UIDocument doc, WarningCollector progress) {
            // Get tag instances based of selection.
            List<IndependentTag> tags = TagPicker.PickTaggedElements(doc, progress, StringTable.LazyString498(), StringTable.LazyString499());

            // Check if cancelled or empty.
            if (tags == null) {
                return;
            }

            // Get tag instance of the style to change to.
            IndependentTag targetTag = TagPicker.PickSingleTag(doc, progress, StringTable.LazyString500());
            // The reference tag is picked on its own and is not passed to TryCreate, so the
            // session holds only the first selection.
            if (targetTag == null) {
                return;
            }

            // Get alignment points.
            if (!TagPlacementSession.TryCreate(
                tags, progress,
                out TagPlacementSession plugin)) {
                // When no session can be built from the picked tags, the command stops here
                // without running the operation.
                return;
            }

            // Align points.
            AlignLeaderToTag.Execute(plugin, targetTag);
        }
    }


    /// <summary>
    /// Gathers four numbers and two points, builds the session last, and passes everything to
    /// SetLeaderPoints.
    /// </summary>
    [Obfuscation(Exclude = true, ApplyToMembers = false)]
    [Autodesk.Revit.Attributes.Transaction(TransactionMode.Manual)]
    public class DistributeTagsAlongLine : AlignTagsCommandBase {
        internal override string TransactionName => StringTable.LazyString501();
        internal override void Run(UIDocument doc, WarningCollector progress) {
            // Get tag instances based of selection.
            List<IndependentTag> tags = TagPicker.PickTaggedElements(doc, progress, StringTable.LazyString502(), StringTable.LazyString503(), StringTable.LazyString504(), StringTable.LazyString505());

            // Check if cancelled or empty.
            if (tags == null) {
                return;
            }

            // Get distribution parameters
            double[] values = OptionsDialog.PromptOptions(
                StringTable.LazyString506(), StringTable.LazyString501(), StringTable.LazyString507(),
                new List<OptionField>()
                {
                    new OptionField() {
                        // Field order fixes the index in values. Two angle fields come first
                        // (ranges ±360 and ±180, defaults 0 and 45). Two length fields follow (0
                        // to 1000, default 1). Before the call, the angles are converted from
                        // degrees to radians (45 becomes about 0.785), and the lengths are divided
                        // by 304.8 (1.0 becomes about 0.00328).
                        Label = StringTable.LazyString508(), Unit = StringTable.LazyString200(), HelpText = StringTable.LazyString509(),
                        Value = 0.0M, Minimum = -360M, Maximum = 360M,
                    },
                    new OptionField() {
                        Label = StringTable.LazyString510(), Unit = StringTable.LazyString200(), HelpText = StringTable.LazyString511(),
                        Value = 45M, Minimum = -180M, Maximum = 180M,
                    },
                    new OptionField() {
                        Label = StringTable.LazyString512(), Unit = StringTable.LazyString513(), HelpText = StringTable.LazyString514(),
                        Value = 1.0M, Minimum = 0.0M, Maximum = 1000M,
                    },
                    new OptionField() {
                        Label = StringTable.LazyString515(), Unit = StringTable.LazyString513(), HelpText = StringTable.LazyString516(),
                        Value = 1.0M, Minimum = 0.0M, Maximum = 1000M,
                    },
                });

            // Null means the dialog was closed without OK, so no points are requested.
            if (values == null) {
                return;
            }

            // Get distribution points.
            XYZ point1 = PointPicker.PickPointOrCancel(doc, progress, StringTable.LazyString517());
            // Both points are required. A null from either pick ends the command before the
            // session is built.
            if (point1 == null) {
                return;
            }

            XYZ point2 = PointPicker.PickPointOrCancel(doc, progress, StringTable.LazyString518());
            if (point2 == null) {
                return;
            }

            // Get alignment points.
            if (!TagPlacementSession.TryCreate(
                tags, progress,
                out TagPlacementSession plugin)) {
                return;
            }

            // Distribute tags along line.
            SetLeaderPoints.Execute(
                plugin, point1, point2,
                values[0] * Math.PI / 180, values[1] * Math.PI / 180,
                values[2] / 304.8, values[3] / 304.8);
        }
    }


    /// <summary>
    /// Has the shortest flow: tags, then session, then RepairLeaders, with no dialog and no point
    /// picks.
    /// </summary>
    [Obfuscation(Exclude = true, ApplyToMembers = false)]
    [Autodesk.Revit.Attributes.Transaction(TransactionMode.Manual)]
    public class LeaderEndsToCenter : AlignTagsCommandBase {
        internal override string TransactionName => StringTable.LazyString414();
        internal override void Run(UIDocument doc, WarningCollector progress) {
            // Get tag instances based of selection.
            List<IndependentTag> tags = TagPicker.PickTaggedElements(doc, progress, StringTable.LazyString519());

            // Check if cancelled or empty.
            if (tags == null) {
                return;
            }

            // Get alignment points.
            if (!TagPlacementSession.TryCreate(
                tags, progress,
                out TagPlacementSession plugin)) {
                return;
            }

            // Align points.
            RepairLeaders.Execute(plugin);
        }
    }

    /// <summary>
    /// Same flow as LeaderEndsToCenter, except that it calls ClearLeaderAnchors.
    /// </summary>
    [Obfuscation(Exclude = true, ApplyToMembers = false)]
    [Autodesk.Revit.Attributes.Transaction(TransactionMode.Manual)]
    public class MirrorLeaderElbows : AlignTagsCommandBase {
        internal override string TransactionName => StringTable.LazyString520();
        internal override void Run(UIDocument doc, WarningCollector progress) {
            // Get tag instances based of selection.
            List<IndependentTag> tags = TagPicker.PickTaggedElements(doc, progress, StringTable.LazyString521());

            // Check if cancelled or empty.
            if (tags == null) {
                return;
            }

            // Get alignment points.
            if (!TagPlacementSession.TryCreate(
                tags, progress,
                out TagPlacementSession plugin)) {
                return;
            }

            // Align points.
            ClearLeaderAnchors.Execute(plugin);
        }
    }

    /// <summary>
    /// Same flow as LeaderEndsToCenter, except that it calls SnapLeaderToAxis.
    /// </summary>
    [Obfuscation(Exclude = true, ApplyToMembers = false)]
    [Autodesk.Revit.Attributes.Transaction(TransactionMode.Manual)]
    public class RightAngleLeaders : AlignTagsCommandBase {
        internal override string TransactionName => StringTable.LazyString422();
        internal override void Run(UIDocument doc, WarningCollector progress) {
            // Get tag instances based of selection.
            List<IndependentTag> tags = TagPicker.PickTaggedElements(doc, progress, StringTable.LazyString522());

            // Check if cancelled or empty.
            if (tags == null) {
                return;
            }

            // Get alignment points.
            if (!TagPlacementSession.TryCreate(
                tags, progress,
                out TagPlacementSession plugin)) {
                return;
            }

            // Align points.
            SnapLeaderToAxis.Execute(plugin);
        }
    }


    /// <summary>
    /// Prompts for the same two angle fields as DistributeTagsAlongLine but picks no points. It
    /// converts both angles from degrees to radians (0 stays 0, 45 becomes about 0.785) and passes
    /// them to RotateTagLeaders.
    /// </summary>
    [Obfuscation(Exclude = true, ApplyToMembers = false)]
    [Autodesk.Revit.Attributes.Transaction(TransactionMode.Manual)]
    public class SetLeaderAngles : AlignTagsCommandBase {
        internal override string TransactionName => StringTable.LazyString523();
        internal override void Run(UIDocument doc, WarningCollector progress) {
            // Get tag instances based of selection.
            List<IndependentTag> tags = TagPicker.PickTaggedElements(doc, progress, StringTable.LazyString524(), StringTable.LazyString525());

            // Check if cancelled or empty.
            if (tags == null) {
                return;
            }

            // Get alignment parameters
            double[] values = OptionsDialog.PromptOptions(
                StringTable.LazyString526(), StringTable.LazyString523(), StringTable.LazyString527(),
                new List<OptionField>()
                {
                    new OptionField() {
                        // values[0] and values[1] follow this field order. The dialog returns
                        // nothing unless OK is pressed.
                        Label = StringTable.LazyString508(), Unit = StringTable.LazyString200(), HelpText = StringTable.LazyString509(),
                        Value = 0.0M, Minimum = -360M, Maximum = 360M,
                    },
                    new OptionField() {
                        Label = StringTable.LazyString510(), Unit = StringTable.LazyString200(), HelpText = StringTable.LazyString511(),
                        Value = 45M, Minimum = -180M, Maximum = 180M,
                    },
                });

            // A cancelled dialog ends the command before any session is built.
            if (values == null) {
                return;
            }

            // Get alignment points.
            if (!TagPlacementSession.TryCreate(
                tags, progress,
                out TagPlacementSession plugin)) {
                return;
            }

            // Align points.
            RotateTagLeaders.Execute(plugin, values[0] * Math.PI / 180, values[1] * Math.PI / 180);
        }
    }


    /// <summary>
    /// Tags-only flow that ends in ShiftLeadersPrimary.
    /// </summary>
    [Obfuscation(Exclude = true, ApplyToMembers = false)]
    [Autodesk.Revit.Attributes.Transaction(TransactionMode.Manual)]
    public class SnapTagsToColumn : AlignTagsCommandBase {
        internal override string TransactionName => StringTable.LazyString412();
        internal override void Run(UIDocument doc, WarningCollector progress) {
            // Get tag instances based of selection.
            List<IndependentTag> tags = TagPicker.PickTaggedElements(doc, progress, StringTable.LazyString528());

            // Check if cancelled or empty.
            if (tags == null) {
                return;
            }

            // Get alignment points.
            if (!TagPlacementSession.TryCreate(
                tags, progress,
                out TagPlacementSession plugin)) {
                return;
            }

            // Snap tags to column.
            ShiftLeadersPrimary.Execute(plugin);
        }
    }


    /// <summary>
    /// Differs from SnapTagsToColumn only in its prompt, its transaction name and the operation,
    /// ShiftLeadersSecondary.
    /// </summary>
    [Obfuscation(Exclude = true, ApplyToMembers = false)]
    [Autodesk.Revit.Attributes.Transaction(TransactionMode.Manual)]
    public class SnapTagsToRow : AlignTagsCommandBase {
        internal override string TransactionName => StringTable.LazyString410();
        internal override void Run(UIDocument doc, WarningCollector progress) {
            // Get tag instances based of selection.
            List<IndependentTag> tags = TagPicker.PickTaggedElements(doc, progress, StringTable.LazyString529());

            // Check if cancelled or empty.
            if (tags == null) {
                return;
            }

            // Get alignment points.
            if (!TagPlacementSession.TryCreate(
                tags, progress,
                out TagPlacementSession plugin)) {
                return;
            }

            // Snap tags to row.
            ShiftLeadersSecondary.Execute(plugin);
        }
    }


    /// <summary>
    /// Asks for one length and one point, then passes the point and the length divided by 304.8 to
    /// ScaleTagSpacing.
    /// </summary>
    [Obfuscation(Exclude = true, ApplyToMembers = false)]
    [Autodesk.Revit.Attributes.Transaction(TransactionMode.Manual)]
    public class StackTagsHorizontally : AlignTagsCommandBase {
        internal override string TransactionName => StringTable.LazyString530();
        internal override void Run(UIDocument doc, WarningCollector progress) {
            // Get tag instances based of selection.
            List<IndependentTag> tags = TagPicker.PickTaggedElements(doc, progress, StringTable.LazyString531(), StringTable.LazyString532(), StringTable.LazyString533());

            // Check if cancelled or empty.
            if (tags == null) {
                return;
            }

            // Get alignment parameters
            double[] values = OptionsDialog.PromptOptions(
                StringTable.LazyString534(), StringTable.LazyString530(), StringTable.LazyString535(),
                new List<OptionField>()
                {
                    new OptionField() {
                        // With a single field, values[0] is the only entry. It defaults to 1
                        // within 0 to 1000, and the default becomes about 0.00328 after division
                        // by 304.8.
                        Label = StringTable.LazyString536(), Unit = StringTable.LazyString513(), HelpText = StringTable.LazyString537(),
                        Value = 1.0M, Minimum = 0.0M, Maximum = 1000M,
                    },
                }) ;

            // Cancelling the dialog ends the command before the point pick.
            if (values == null) {
                return;
            }

            // Get alignment point.
            XYZ point = PointPicker.PickPointOrCancel(doc, progress, StringTable.LazyString538());
            // The point is picked only after OK, and a cancelled pick ends the command before the
            // session is built.
            if (point == null) {
                return;
            }

            // Get alignment points.
            if (!TagPlacementSession.TryCreate(
                tags, progress,
                out TagPlacementSession plugin)) {
                return;
            }

            // Stack tags horizontally.
            ScaleTagSpacing.Execute(plugin, point, values[0] / 304.8);
        }
    }


    /// <summary>
    /// Same as StackTagsHorizontally but calls ScaleTagSpacingAlternate. It shares the field
    /// definition and the point prompt, yet its different dialog key keeps its stored spacing
    /// separate.
    /// </summary>
    [Obfuscation(Exclude = true, ApplyToMembers = false)]
    [Autodesk.Revit.Attributes.Transaction(TransactionMode.Manual)]
    public class StackTagsVertically : AlignTagsCommandBase {
        internal override string TransactionName => StringTable.LazyString539();
        internal override void Run(UIDocument doc, WarningCollector progress) {
            // Get tag instances based of selection.
            List<IndependentTag> tags = TagPicker.PickTaggedElements(doc, progress, StringTable.LazyString540(), StringTable.LazyString532(), StringTable.LazyString533());

            // Check if cancelled or empty.
            if (tags == null) {
                return;
            }

            // Get alignment parameters
            double[] values = OptionsDialog.PromptOptions(
                StringTable.LazyString541(), StringTable.LazyString539(), StringTable.LazyString542(),
                new List<OptionField>()
                {
                    new OptionField() {
                        Label = StringTable.LazyString536(), Unit = StringTable.LazyString513(), HelpText = StringTable.LazyString537(),
                        Value = 1.0M, Minimum = 0.0M, Maximum = 1000M,
                    },
                });

            // A dialog closed without OK ends the command here.
            if (values == null) {
                return;
            }

            // Get alignment point.
            XYZ point = PointPicker.PickPointOrCancel(doc, progress, StringTable.LazyString538());
            if (point == null) {
                return;
            }

            // Get alignment points.
            if (!TagPlacementSession.TryCreate(
                tags, progress,
                out TagPlacementSession plugin)) {
                return;
            }

            // Stack tags vertically.
            ScaleTagSpacingAlternate.Execute(plugin, point, values[0] / 304.8);
        }
    }


    /// <summary>
    /// Tags-only flow that ends in ResetUnleaderedTags.
    /// </summary>
    [Obfuscation(Exclude = true, ApplyToMembers = false)]
    [Autodesk.Revit.Attributes.Transaction(TransactionMode.Manual)]
    public class StraightLeaders : AlignTagsCommandBase {
        internal override string TransactionName => StringTable.LazyString420();
        internal override void Run(UIDocument doc, WarningCollector progress) {
            // Get tag instances based of selection.
            List<IndependentTag> tags = TagPicker.PickTaggedElements(doc, progress, StringTable.LazyString543());

            // Check if cancelled or empty.
            if (tags == null) {
                return;
            }

            // Get alignment points.
            if (!TagPlacementSession.TryCreate(
                tags, progress,
                out TagPlacementSession plugin)) {
                return;
            }

            // Align points.
            ResetUnleaderedTags.Execute(plugin);
        }
    }
}
