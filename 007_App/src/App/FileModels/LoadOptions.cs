/*
 * Holds settings for a load request: a pattern, a recursion flag, a count limit, a policy, a rank
 * and a tag list. A string shortcut creates options from a pattern alone.
 */
using System.Collections.Generic;
using App.Resources;
using ModelBases;

namespace App.FileModels
{
    public class LoadOptions : LP, ia, SettingBases.gD, IEntity, iA
    {
        private string _pattern = StringTable.TextEntry10();
        public virtual string Pattern
        {
            get => _pattern;
            set => _pattern = value;
        }

        private bool _isRecursive = false;
        public virtual bool IsRecursive
        {
            get => _isRecursive;
            set => _isRecursive = value;
        }

        /// <summary>
        /// MaxCount and Rank both start at -1, and the string conversion leaves them there.
        /// </summary>
        private int _maxCount = -1;
        public virtual int MaxCount
        {
            get => _maxCount;
            set => _maxCount = value;
        }

        private LoadPolicy _policy;
        public LoadPolicy Policy
        {
            get => _policy;
            set => _policy = value;
        }

        private int _rank = -1;
        public virtual int Rank
        {
            get => _rank;
            set => _rank = value;
        }

        private List<object> _tags = new List<object>();
        public virtual List<object> Tags
        {
            get => _tags;
            set => _tags = value;
        }

        /// <summary>
        /// Null, empty or whitespace input gives null instead of options, so callers converting a
        /// string must handle a null result.
        /// </summary>
        public static implicit operator LoadOptions(string resim)
        {
            if (!string.IsNullOrWhiteSpace(resim)) return new LoadOptions() { Pattern = resim };
            else return null;
        }
    }
}
