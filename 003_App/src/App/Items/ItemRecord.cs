/*
 * ItemRecord is a mutable entity usable as an IOptionItem. It holds a title, a Candidate category,
 * description and notes text, an ItemStatus, an INode schema and an IOption metadata value. Each
 * virtual property reads and writes its own field with no checks.
 */
using App.Model;
using App.Options;
using App.States;
using Links2;
using App.Portfolio;
using Numerics3;

namespace App.Items
{
	public class ItemRecord : EntityBase, IOptionItem, IResettable, IValued
    {
        /// <summary>
        /// Name assigned in relevant lists 
        /// </summary>
        public virtual string Title
        {
            get => _title;
            set => _title = value;
        }
        private string _title; 

        public virtual Candidate Category
        {
            get => _category;
            set => _category = value; 
        }
        private Candidate _category; 

        public virtual string Description
        {
            get => _description;
            set => _description = value;
        }
        private string _description; 

        public virtual string Notes
        {
            get => _notes; 
            set => _notes = value;
        }
        private string _notes; 

        public virtual ItemStatus Status
        {
            get => _status;
            set => _status = value;
        }
        /// <summary>
        /// Only Status has a starting value; the other fields start null.
        /// </summary>
        private ItemStatus _status = ItemStatus.Default;

        public virtual INode Schema
        {
            get => _schema;
            set => _schema = value; 
        }
        /// <summary>
        /// Any INode fits here, for example a SchemaNode, ObjectList or ValueNode from the model
        /// namespace.
        /// </summary>
        private INode _schema; 

		public virtual IOption Metadata
        {
            get => _metadata;
            set => _metadata = value;
        }
        private IOption _metadata; 
    }
}
