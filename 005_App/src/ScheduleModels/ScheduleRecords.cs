/*
 * Defines four flat records, ElementRecord, ViewRecord, SheetRecord and PhaseRecord, each
 * implementing ElementInfo and exposing its fields through plain virtual get/set properties. Their
 * defaults differ. The first three start their ElementIds and most strings at null and seed their
 * last text field from StringTable.Text9(). PhaseRecord starts its id at InvalidElementId and its
 * Documents2.AreaStatus mode at fQ. Code that tests whether an id was set must therefore check for
 * null on the first three and for InvalidElementId on PhaseRecord.
 */
using System.Diagnostics;
using Autodesk.Revit.DB;
using App.Queries;

namespace ScheduleModels {
    public class ElementRecord : ElementInfo {
        /// <summary>
        /// All three ids start null rather than InvalidElementId, so calling a member on OwnerId,
        /// SymbolId or TypeId before assignment throws NullReferenceException.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ElementId ownerId = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string caption = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ElementId symbolId = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string heading = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ElementId typeId = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string summary = null;

        /// <summary>
        /// Notes is the only field in this class with starting text, taken from the string table
        /// that also seeds RoomRecord.Description.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string notes = App.Strings.StringTable.Text9();

        public virtual ElementId OwnerId {
            get => ownerId;
            set => ownerId = value;
        }

        public virtual string Caption {
            get => caption;
            set => caption = value;
        }

        public virtual ElementId SymbolId {
            get => symbolId;
            set => symbolId = value;
        }

        public virtual string Heading {
            get => heading;
            set => heading = value;
        }

        public virtual ElementId TypeId {
            get => typeId;
            set => typeId = value;
        }

        public virtual string Summary {
            get => summary;
            set => summary = value;
        }

        public virtual string Notes {
            get => notes;
            set => notes = value;
        }
    }

    public class ViewRecord : ElementInfo {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ElementId viewId = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string tag = null;

        /// <summary>
        /// As in ElementRecord, the last text field gets the string-table default while ViewId and
        /// Tag stay null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string footer = App.Strings.StringTable.Text9();

        public virtual ElementId ViewId {
            get => viewId;
            set => viewId = value;
        }

        public virtual string Tag {
            get => tag;
            set => tag = value;
        }

        public virtual string Footer {
            get => footer;
            set => footer = value;
        }
    }

    public class SheetRecord : ElementInfo {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ElementId sheetId = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string code = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string revision = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private App.Scheduling.ScheduleGroup status = App.Scheduling.ScheduleGroup.Value0;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string remark = App.Strings.StringTable.Text9();

        public virtual ElementId SheetId {
            get => sheetId;
            set => sheetId = value;
        }

        public virtual string Code {
            get => code;
            set => code = value;
        }

        public virtual string Revision {
            get => revision;
            set => revision = value;
        }

        public virtual App.Scheduling.ScheduleGroup Status {
            get => status;
            set => status = value;
        }

        public virtual string Remark {
            get => remark;
            set => remark = value;
        }
    }

    public class PhaseRecord : ElementInfo {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Documents2.AreaStatus mode = Documents2.AreaStatus.fQ;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ElementId phaseId = ElementId.InvalidElementId;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string identifier = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string alias = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string comment = null;

        public virtual Documents2.AreaStatus Mode {
            get => mode;
            set => mode = value;
        }

        public virtual ElementId PhaseId {
            get => phaseId;
            set => phaseId = value;
        }

        public virtual string Identifier {
            get => identifier;
            set => identifier = value;
        }

        public virtual string Alias {
            get => alias;
            set => alias = value;
        }

        public virtual string Comment {
            get => comment;
            set => comment = value;
        }
    }
}
