/*
 * Pairs a NameSetting anchor, created fresh per instance, with a caption and description that stay
 * null until set.
 */
using Core;
using Settings;
namespace App.Exports;

    public class NamedEntry : RecordBase
    {

        public virtual NameSetting Anchor { get; set; } = new NameSetting();

        public virtual string Caption { get; set; }

        public virtual string Description { get; set; }
    }
