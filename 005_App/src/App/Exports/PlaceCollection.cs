/*
 * Keeps a list of NameSetting locations; it starts empty, and the setter swaps in the caller's
 * list, null included.
 */
using System.Collections.Generic;
using Core;
using Settings;
namespace App.Exports;

    public class PlaceCollection : RecordBase
    {
        private List<NameSetting> locations = new List<NameSetting>();

        public virtual List<NameSetting> Locations
        {
            get => this.locations;
            set => this.locations = value;
        }
    }
