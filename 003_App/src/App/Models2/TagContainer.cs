/*
 * Attaches a list of strings, Tags, backed by guids, to AttributeInfo. The list starts empty, and
 * the getter returns it directly, so edits made through Tags change this object.
 */
using System.Collections.Generic;

namespace App.Models2
{
    public class TagContainer : App.Core.AttributeInfo, App.Core.IValued
    {

        private List<string> guids = new List<string>();

        public virtual List<string> Tags
        {
            get => guids;
            set => guids = value;
        }
    }
}
