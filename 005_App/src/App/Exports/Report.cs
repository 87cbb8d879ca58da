/*
 * Keeps a title, summary and notes with a list of Point3D items; unlike the other Exports classes
 * it implements IHasKey directly instead of deriving from RecordBase.
 */
using System.Collections.Generic;
using Core;
namespace App.Exports;

    public class Report : IHasKey, IDescribable
    {
        private string title;
        private string summary;
        private List<Point3D> items;
        /// <summary>
        /// Only notes starts as an empty string; title, summary and the items list are null until
        /// set.
        /// </summary>
        private string notes = string.Empty;

        public virtual string Title
        {
            get => this.title;
            set => this.title = value;
        }

        public virtual string Summary
        {
            get => this.summary;
            set => this.summary = value;
        }

        public virtual string Notes
        {
            get => this.notes;
            set => this.notes = value;
        }

        public virtual List<Point3D> Items
        {
            get => this.items;
            set => this.items = value;
        }
    }
