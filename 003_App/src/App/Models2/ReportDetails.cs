/*
 * Keeps an ordered ChangeItem list of details that starts empty. The getter returns this same
 * list, so edits made through Details change this object.
 */
using System.Collections.Generic;

namespace App.Models2
{
    public class ReportDetails : App.Core.EntityBase, hO, App.Core.IValued
    {
        private List<ChangeItem> _details = new List<ChangeItem>();

        public List<ChangeItem> Details
        {
            get => _details;
            set => _details = value;
        }
    }
}
