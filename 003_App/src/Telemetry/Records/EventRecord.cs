/*
 * Holds one immutable telemetry event: a device Guid, an attribute dictionary and six scalar
 * values. It can be built from explicit arguments or copied out of a TraceSource. Both
 * constructors only assign fields, and the getters return them unchanged.
 */
using System;
using System.Collections.Generic;
using App.Core;
using Contouring.Text;


namespace Telemetry.Records
{
    public class EventRecord: IValued, IAmount
    {
        private readonly System.Guid identifier;
        /// <summary>
        /// Exposed as is through Attributes, so any caller holding the dictionary can still add or
        /// remove entries after construction.
        /// </summary>
        private readonly Dictionary<string, object> attributes;
        private readonly string name;
        private readonly string description;
        private readonly long duration;
        private readonly string host;
        private readonly string kind;
        private readonly string version;

        public System.Guid Identifier => this.identifier;
        public Dictionary<string, object> Attributes => this.attributes;

        public string Name { get { return this.name; } }
        public string Description { get { return this.description; } }
        public long Duration { get { return this.duration; } }
        public string Host { get { return this.host; } }
        public string Kind { get { return this.kind; } }
        public string Version { get { return this.version; } }

        /// <summary>
        /// The parameters map to fields by position, not by name: pAuthDate becomes Duration,
        /// pSyncMethodology becomes Host, pAuthor becomes Kind and pComment becomes Version.
        /// </summary>
        public EventRecord
        (
            System.Guid pDeviceId,
            Dictionary<string, object> pMetadata,
            string pUIwinName,
            string pTreeSelName,
            long pAuthDate,
            string pSyncMethodology,
            string pAuthor,
            string pComment
        ) : base()
        {
            // Stores the caller's dictionary reference rather than a copy, so later changes by the
            // caller show up in Attributes.
            this.attributes = pMetadata;
            this.identifier = pDeviceId;
            this.name = pUIwinName;
            this.description = pTreeSelName;
            this.duration = pAuthDate;
            this.version = pComment;
            this.host = pSyncMethodology;
            this.kind = pAuthor;
        }

        public EventRecord
        (
            Tokens.Model.TraceSource migrXp
        ) : base()
        {
            // Builds a fresh dictionary of three entries, keyed by StringTable lookups and filled
            // from the Primary, Secondary and Tertiary details of the source.
            this.attributes = new Dictionary<string, object>()
            {
                { StringTable.MetadataKey1(), (object) migrXp.Details.Primary },
                { StringTable.MetadataKey2(), (object) migrXp.Details.Secondary },
                { StringTable.MetadataKey3(), (object) migrXp.Details.Tertiary }
            };
            // Kind is never assigned in this constructor, so it stays null for records built from
            // a TraceSource.
            this.identifier = migrXp.DeviceId;
            this.name = migrXp.WindowName.ToString();
            this.description = migrXp.SelectionName.ToString();
            this.version = migrXp.Comment;
            this.duration = migrXp.Date;
            this.host = migrXp.Method;
        }
    }
}
