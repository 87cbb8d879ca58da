/*
 * Holds a mutable integer level and an enabled flag, both plain field-backed properties with no
 * validation.
 */
namespace App.Portfolios
{
    public class Progress : App.Core.EntityBase, StyleSpec, App.Core.IResettable, App.Core.IValued
    {
        int level;
        bool isEnabled;
        public virtual int Level { get => level; set => level = value; }
        public virtual bool IsEnabled { get => isEnabled; set => isEnabled = value; }

    }
}
