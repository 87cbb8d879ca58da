/*
 * Pairs a Caption source with a position and a list of item groups, and lets a Caption become a
 * new entry through an explicit cast.
 */
using ShapeModels;
using App.Values;
using System.Collections.Generic;
using System.Diagnostics;

namespace TreeModel
{
    public class RecordEntry : ModelBase, IBindable, IChangeNotifier, IEntity, IVisitable, ElementFilterItem, IValidatable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Caption _source = null;

        /// <summary>
        /// -1 marks an entry with no position assigned yet; the explicit cast below leaves it at
        /// -1.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _position = -1;

        /// <summary>
        /// Each entry gets its own empty list, so items can be added without a null check unless a
        /// caller assigns null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<ItemGroup> _items = new List<ItemGroup>();

        virtual public Caption Source { get => _source; set => _source = value; }

        virtual public int Position { get => _position; set => _position = value; }

        virtual public List<ItemGroup> Items { get => _items; set => _items = value; }

        /// <summary>
        /// 明示的変換演算子のオーバーロード
        /// Captionから明示的に変換可能とする。
        /// </summary>
        public static explicit operator RecordEntry(Caption caption)
        {
            // Only Source is set; Position and Items keep their field defaults.
            return new RecordEntry() { Source = caption };
        }
    }
}
