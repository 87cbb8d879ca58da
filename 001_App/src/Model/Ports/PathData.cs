/*
 * Attribute2 record describing a path by id, kind and label, plus an ordered list of Coordinate
 * points.
 */
using App.Contracts3;

namespace Model.Ports {
using System.Collections.Generic;
    
    public class PathData : Attribute2, IRecord {

        public virtual string Id
        {
            get { return this.id; }
            set { this.id = value; }
        }
        private string id;

        public virtual string Kind
        {
            get { return this.kind; }
            set { this.kind = value; }
        }
        private string kind;

        public virtual string Label
        {
            get { return this.label; }
            set { this.label = value; }
        }
        private string label = "";

        public virtual List<Coordinate> Points
        {
            get { return this.points; }
            set { this.points = value; }
        }
        /// <summary>
        /// Points has no initializer and stays null until assigned. Id and Kind start null too,
        /// while Label starts empty.
        /// </summary>
        private List<Coordinate> points;
    }

}
