/*
 * Holds a tag check scope value and raises a property-change notification on every assignment,
 * even when the new value equals the old one.
 */
using System.Reflection;
using App.Strings;
using Fentetor.Data;
using ViewModels;

namespace CategoryEditor
{
    public class TagScopeViewModel
        : ViewModelBase
    {
        private TagCheckScope scope;
        [Obfuscation(Exclude = true, ApplyToMembers = false)]
        public TagCheckScope Scope
        {
            get { return scope; }
            set
            {
                scope = value;
                OnPropertyChanged((StringTable.LazyString146()));
            }
        }
    }
}
