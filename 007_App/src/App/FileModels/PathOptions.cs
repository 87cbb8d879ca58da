/*
 * Holds settings for a path-based request: the path, case sensitivity, a count limit, a policy, an
 * offset, reverse order and tags. A non-blank string converts into options carrying that path,
 * with every other member at its default.
 */
using System.Collections.Generic;
using System.IO;
using App.Resources;
using ModelBases;

namespace App.FileModels
{
    public class PathOptions : Lp, ia, SettingBases.gD, IEntity, iA
    {
        private string _path = StringTable.TextEntry10();
        public virtual string Path
        {
            get => _path;
            set => _path = value;
        }

        private bool _isCaseSensitive = false;
        public virtual bool IsCaseSensitive
        {
            get => _isCaseSensitive;
            set => _isCaseSensitive = value;
        }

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

        /// <summary>
        /// Offset and MaxCount both start at -1 and stay there when options come from the string
        /// conversion.
        /// </summary>
        private int _offset = -1;
        public virtual int Offset
        {
            get => _offset;
            set => _offset = value;
        }

        private bool _isReversed = false;
        public virtual bool IsReversed
        {
            get => _isReversed;
            set => _isReversed = value;
        }

        /// <summary>
        /// Each instance gets its own empty list, but the setter replaces the reference, so one
        /// list can end up shared between objects.
        /// </summary>
        private List<object> _tags = new List<object>();
        public virtual List<object> Tags
        {
            get => _tags;
            set => _tags = value;
        }

        public static implicit operator PathOptions(string resim)
        {
            if (!string.IsNullOrWhiteSpace(resim)) return new PathOptions() { Path = resim };
            else return null;
        }
    }
}
