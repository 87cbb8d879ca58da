/*
 * Caption with start and end indices and a sequence of IPair children, exposed to IPairSource
 * callers through Pairs. Both indices start at -1.
 */
using App.Models;
using FilterModel;
using System.Collections.Generic;

namespace WpfDialog
{
    public class SpanRecord : ObservableBase, IPairSource
    {
        private string caption;
        private long startIndex = -1L;
        private long endIndex = -1L;
        private IEnumerable<IPair> children = null;

        public virtual string Caption
        {
            get => caption;
            set => caption = value;
        }

        public virtual long StartIndex
        {
            get => startIndex;
            set => startIndex = value;
        }

        public virtual long EndIndex
        {
            get => endIndex;
            set => endIndex = value;
        }

        public virtual IEnumerable<IPair> Children
        {
            get => children;
            set => children = value;
        }

        /// <summary>
        /// Pairs returns the Children reference as stored, so it is null until Children is
        /// assigned.
        /// </summary>
        IEnumerable<IPair> IPairSource.Pairs => Children;
    }
}
