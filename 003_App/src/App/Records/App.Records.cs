/*
 * Holds a mutable record of nine string fields plus a reference to another LinkedRecord, so
 * records can be chained one after another. Every field starts null, and nothing here checks or
 * formats the strings.
 */
using App.Wrappers;
using Geometry.Model;
using App.Core;
using App.Models4;

namespace App.Records
{
    public class LinkedRecord : EntityBase, IRecord, IValued
    {
        private string label;


        private string code;


        private string title;


        private string note;


        /// <summary>
        /// Next links to the following record in a singly linked chain, and a null Next ends the
        /// chain. Nothing stops a record from pointing back to an earlier one, so code that walks
        /// the chain until it reaches null must guard against such a loop.
        /// </summary>
        private LinkedRecord next;


        private string tag;


        private string owner;


        private string comment;


        private string status;


        private string reference;


        public virtual string Label
        {
            get => label;
            set => label = value;
        }


        public virtual string Code
        {
            get => code;
            set => code = value;
        }


        public virtual string Title
        {
            get => title;
            set => title = value;
        }


        public virtual string Note
        {
            get => note;
            set => note = value;
        }


        public virtual LinkedRecord Next
        {
            get => next;
            set => next = value;
        }


        public virtual string Tag
        {
            get => tag;
            set => tag = value;
        }


        public virtual string Owner
        {
            get => owner;
            set => owner = value;
        }


        public virtual string Comment
        {
            get => comment;
            set => comment = value;
        }


        public virtual string Status
        {
            get => status;
            set => status = value;
        }


        public virtual string Reference
        {
            get => reference;
            set => reference = value;
        }
    }
}
