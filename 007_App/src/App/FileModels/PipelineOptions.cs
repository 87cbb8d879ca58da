/*
 * Merges the members of PathOptions and LoadOptions into one settings type, adding the flags
 * IsLiteral and IsPattern. Three implicit conversions feed it. A plain string sets only Path.
 * PathOptions marks the result as a pattern. LoadOptions supplies its Pattern as Path and marks
 * the result as literal.
 */
using System.Collections.Generic;
using System.IO;
using App.Resources;
using ModelBases;

namespace App.FileModels
{
    public class PipelineOptions : Lp, ia, SettingBases.gD, IEntity, iA, LP
    {
        private string _path = StringTable.TextEntry10();
        public virtual string Path
        {
            get => _path;
            set => _path = value;
        }

        /// <summary>
        /// Both flags default to true, so only options built from a plain string have both set;
        /// each object conversion sets them to opposite values.
        /// </summary>
        private bool _isLiteral = true;
        public virtual bool IsLiteral
        {
            get => _isLiteral;
            set => _isLiteral = value;
        }

        private bool _isPattern = true;
        public virtual bool IsPattern
        {
            get => _isPattern;
            set => _isPattern = value;
        }

        private bool _isCaseSensitive = false;
        public virtual bool IsCaseSensitive
        {
            get => _isCaseSensitive;
            set => _isCaseSensitive = value;
        }
        private bool _isReversed = false;
        public virtual bool IsReversed
        {
            get => _isReversed;
            set => _isReversed = value;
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

        private int _rank = -1;
        public virtual int Rank
        {
            get => _rank;
            set => _rank = value;
        }

        private int _offset = -1;
        public virtual int Offset
        {
            get => _offset;
            set => _offset = value;
        }

        private List<object> _tags = new List<object>();
        public virtual List<object> Tags
        {
            get => _tags;
            set => _tags = value;
        }

        public static implicit operator PipelineOptions(string resim)
        {
            if (!string.IsNullOrWhiteSpace(resim)) return new PipelineOptions() { Path = resim };
            else return null;
        }

        /// <summary>
        /// Members that PathOptions lacks stay at their defaults, so Rank is -1. Tags is assigned
        /// by reference, so adding to the result's Tags also changes the source's list.
        /// </summary>
        public static implicit operator PipelineOptions(PathOptions a)
        {
            return new PipelineOptions()
            {
                Path = a.Path,
                IsLiteral = false,
                MaxCount = a.MaxCount,
                IsPattern = true,
                IsReversed = a.IsReversed,
                IsCaseSensitive = a.IsCaseSensitive,
                Offset = a.Offset,
                Tags = a.Tags,
                Policy = a.Policy
            };
        }
        /// <summary>
        /// Offset stays -1 and IsReversed stays false, since LoadOptions has neither; Tags is again
        /// the same list object as the source's.
        /// </summary>
        public static implicit operator PipelineOptions(LoadOptions a)
        {
            return new PipelineOptions()
            {
                Path = a.Pattern,
                IsLiteral = true,
                MaxCount = a.MaxCount,
                IsPattern = false,
                IsCaseSensitive = a.IsRecursive,
                Rank = a.Rank,
                Tags = a.Tags
            ,
                Policy = a.Policy};
        }
    }
}
