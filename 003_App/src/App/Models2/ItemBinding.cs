/*
 * Binds a value object to a Type and a Point2 settings instance. Nothing checks that Value
 * actually matches ValueType.
 */
using System;

namespace App.Models2
{
    public class ItemBinding : App.Core.EntityBase
    {
        private Type _type;
        private object _object;
        /// <summary>
        /// Starts as a new Point2, so each binding gets its own instance unless a caller later
        /// assigns a shared one or null.
        /// </summary>
        private Geometry.Model.Point2 _taskCompletionSource = new Geometry.Model.Point2();

        public virtual Type ValueType
        {
            get => _type;
            set => _type = value;
        }

        public virtual object Value
        {
            get => _object;
            set => _object = value;
        }

        public virtual Geometry.Model.Point2 Settings
        {
            get => _taskCompletionSource;
            set => _taskCompletionSource = value;
        }
    }
}
