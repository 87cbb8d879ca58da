/*
 * UserProfile derives from Attribute2 rather than EntityBase and holds an enabled flag that is off
 * by default, a display name and a list of tags.
 */
using System.Collections.Generic;
using App.Contracts3;

namespace App.Profiles
{
    public class UserProfile : Attribute2, IRecord
    {
        public virtual bool IsEnabled { get; set; } = false;

        public virtual string DisplayName { get; set; } = "";

        public virtual List<string> Tags { get; set; } = new List<string>();
    }
}
