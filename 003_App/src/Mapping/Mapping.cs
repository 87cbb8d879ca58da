/*
 * Holds plain mapping records. One links an alias and a key to a target System.Type; the other
 * pairs a model Type with an integer version on top of EntityBase.
 */
using System;

namespace Mapping
{
    public class TypeMapping : App.Core.IValued
    {
        private string alias = Contouring.Text.StringTable.GetString1();

        public virtual string Alias
        {
            get => alias;

            set { alias = value; }
        }

        /// <summary>
        /// Null until assigned, since nothing here resolves the type.
        /// </summary>
        private System.Type targetType;

        public virtual System.Type TargetType
        {
            get => targetType;

            set { targetType = value; }
        }

        private string key = Contouring.Text.StringTable.GetString1();

        public virtual string Key
        {
            get => key;

            set { key = value; }
        }
    }

    public class VersionedTypeMapping : App.Core.EntityBase
    {
        private System.Type modelType;

        public virtual System.Type ModelType
        {
            get => modelType;

            set { modelType = value; }
        }

        /// <summary>
        /// Starts at zero until set.
        /// </summary>
        private int version;

        public virtual int Version
        {
            get => version;

            set { version = value; }
        }
    }
}
