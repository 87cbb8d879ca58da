/*
 * WPF controls and column types. The three column classes and FlagButton only add dependency
 * properties that markup can set and bind. SyncSelectionListView sets cxV on items as they are
 * selected or deselected, and when a selected item reports a change it copies that item's cxv to
 * the other selected items, with two guard fields that stop the handlers from triggering each
 * other. RangeSelectTreeView turns mouse clicks into checked states with Ctrl and Shift, and keeps
 * the last clicked item in Is as the anchor for Shift ranges. SearchView passes text and key input
 * to methods of its DataContext.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;

using ViewTextHelpers;
using x24566c21d4b81933;

using App.FormHelpers;
using App.Strings;

namespace App.Controls
{

    /// <summary>
    /// Like the other two column classes, this adds a Caption string that is empty by default and
    /// an IsSelectable flag that is false by default; each class registers its own pair, so the
    /// shared names taken from StringTable do not clash.
    /// </summary>
    public sealed class ConfigurableCheckBoxColumn : DataGridCheckBoxColumn
    {
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register(StringTable.CachedString704(), typeof(string), typeof(ConfigurableCheckBoxColumn), new PropertyMetadata(string.Empty));
        public string Caption { get { return (string)GetValue(CaptionProperty); } set { SetValue(CaptionProperty, value); } }


        public static readonly DependencyProperty IsSelectableProperty = DependencyProperty.Register(StringTable.CachedString705(), typeof(bool), typeof(ConfigurableCheckBoxColumn), new PropertyMetadata(false));
        public bool IsSelectable { get { return (bool)GetValue(IsSelectableProperty); } set { SetValue(IsSelectableProperty, value); } }
    }


    public sealed class ConfigurableTemplateColumn : DataGridTemplateColumn
    {
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register(StringTable.CachedString704(), typeof(string), typeof(ConfigurableTemplateColumn), new PropertyMetadata(string.Empty));
        public string Caption { get { return (string)GetValue(CaptionProperty); } set { SetValue(CaptionProperty, value); } }


        public static readonly DependencyProperty IsSelectableProperty = DependencyProperty.Register(StringTable.CachedString705(), typeof(bool), typeof(ConfigurableTemplateColumn), new PropertyMetadata(false));
        public bool IsSelectable { get { return (bool)GetValue(IsSelectableProperty); } set { SetValue(IsSelectableProperty, value); } }
    }

    public sealed class ConfigurableTextColumn : DataGridTextColumn
    {
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register(StringTable.CachedString704(), typeof(string), typeof(ConfigurableTextColumn), new PropertyMetadata(string.Empty));
        public string Caption { get { return (string)GetValue(CaptionProperty); } set { SetValue(CaptionProperty, value); } }


        public static readonly DependencyProperty IsSelectableProperty = DependencyProperty.Register(StringTable.CachedString705(), typeof(bool), typeof(ConfigurableTextColumn), new PropertyMetadata(false));
        public bool IsSelectable { get { return (bool)GetValue(IsSelectableProperty); } set { SetValue(IsSelectableProperty, value); } }
    }

    /// <summary>
    /// カスタマイズしたButton
    /// </summary>
    public class FlagButton : Button
    {
        /// <summary>
        ///  member - 添付プロパティ(IsFlagged)
        /// </summary>
        public static readonly DependencyProperty IsFlaggedProperty =
            DependencyProperty.RegisterAttached(
                StringTable.CachedString706(),
                typeof(bool),
                typeof(FlagButton),
                new UIPropertyMetadata(
                    false
                    )
                );

        /// <summary>
        ///  method -IsFlagged
        /// </summary>
        public bool IsFlagged
        {
            // The property is registered with RegisterAttached but is read and written here on the
            // button itself, and it is false by default.
            get => (bool)GetValue(IsFlaggedProperty);
            set => SetValue(IsFlaggedProperty, value);
        }
    }


    /// <summary>
    /// This makes the protected BringIndexIntoView callable from outside, so a caller holding the
    /// panel can scroll an item index into view.
    /// </summary>
    public class IndexedStackPanel : VirtualizingStackPanel
    {
        public void ScrollIndexIntoView(int index)
        {
            BringIndexIntoView(index);
        }
    }


    public class SyncSelectionListView : ListView
    {
        /// <summary>
        /// Extended mode lets Ctrl and Shift select several rows. The style from SetAttribute binds
        /// each row's IsSelected two-way to an item property, and the SelectionChanged handler is
        /// hooked once here for the control's life.
        /// </summary>
        public SyncSelectionListView()
        {
            // デフォ選択モード「複数行」
            SelectionMode = SelectionMode.Extended;

            // デフォ属性
            SetAttribute();
            // リストボックスの選択アイテムに変更があったら発行されるイベントに、処理を登録。
            SelectionChanged += OnSelectionChanged;
        }


        // 再入防止フラグ
        private bool m_isUpdatingFromSelection = false;
        /// <summary>
        /// These are set while OnSelectionChanged runs and while Item_PropertyChanged copies
        /// values. If a handler's own change raises its event again, the nested call returns at
        /// once instead of recursing.
        /// </summary>
        private bool m_isUpdatingFromItem = false;


        // 選択変更イベント
        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (m_isUpdatingFromSelection)
                return;

            m_isUpdatingFromSelection = true;

            try
            {
                // Newly selected items get cxV set to true and start being watched. Deselected
                // items get false and are unhooked.
                foreach (var item in e.AddedItems)
                {
                    if (item is IFlaggable haberu)
                    {
                        haberu.cxV = true;
                        haberu.PropertyChanged += Item_PropertyChanged;
                    }
                }

                foreach (var item in e.RemovedItems)
                {
                    if (item is IFlaggable haberu)
                    {
                        haberu.cxV = false;
                        haberu.PropertyChanged -= Item_PropertyChanged;
                    }
                }
            }
            finally
            {
                // The finally block clears the flag even if a setter throws, so later selection
                // changes are not ignored.
                m_isUpdatingFromSelection = false;
            }
        }


        // リストアイテムに該当項目の変更が発行した時の、ListView側の対応イベント。
        private void Item_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            // Only the property named by StringTable.CachedString707 matters here, and changes
            // raised while this handler is already copying are ignored.
            if (m_isUpdatingFromItem || e.PropertyName != StringTable.CachedString707())
                return;


            IFlaggable? current = sender as IFlaggable;
            // A change on an item that is not in the current selection leaves the other rows
            // alone.
            if (current == null || !SelectedItems.Contains(current))
                return;

            m_isUpdatingFromItem = true;

            try
            {
                // This copies the sender's cxv onto every other selected item; any PropertyChanged
                // raised by those assignments is turned away by the guard above. Example: with
                // three rows selected and one row's value changed, the other two take the same
                // value.
                foreach (var item in SelectedItems.Cast<IFlaggable>())
                {
                    if (!(item == current))
                    {
                        item.cxv = current.cxv;
                    }
                }
            }
            finally
            {
                m_isUpdatingFromItem = false;
            }
        }


        private void SetAttribute()
        {
            Style style = new Style(typeof(ListViewItem));
            style.Setters.Add(new Setter(ListView.HorizontalContentAlignmentProperty, HorizontalAlignment.Stretch));
            // Each row's IsSelected follows the item property named by StringTable.CachedString708
            // in both directions, so selecting a row sets that property and setting the property
            // selects the row.
            style.Setters.Add(new Setter(ListViewItem.IsSelectedProperty, new System.Windows.Data.Binding(StringTable.CachedString708()) { Mode = System.Windows.Data.BindingMode.TwoWay }));
            ItemContainerStyle = style;
        }

        protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            base.OnItemsSourceChanged(oldValue, newValue);

            // Only a source that is an ObservableCollection<IFlaggable>, or derives from one, is
            // walked. Every item in it is hooked up front, so its changes reach
            // Item_PropertyChanged even before it is selected through the control.
            if (newValue is ObservableCollection<IFlaggable> newItemsSource)
            {
                // コレクションのアイテムに対して、初期はイベント追加ないので、追加してく。
                foreach (var item in newItemsSource)
                {
                    item.PropertyChanged += Item_PropertyChanged;
                }
            }
        }
    }





    /// <summary>
    /// Ctrl+Click / Shift+Click による範囲選択に対応した TreeView
    /// </summary>
    public class RangeSelectTreeView : TreeView
    {
        public RangeSelectTreeView()
        {
            // The styles come from FormValueHelpers. Virtualization is on in Standard mode, so
            // item containers are made as they scroll into view and discarded rather than
            // recycled.
            Style = FormValueHelpers.LoadSecondaryStyle();
            ItemContainerStyle = FormValueHelpers.LoadPrimaryStyle();
            SetValue(VirtualizingStackPanel.IsVirtualizingProperty, true);
            SetValue(VirtualizingStackPanel.VirtualizationModeProperty, VirtualizationMode.Standard);
        }


        /// <summary>
        /// The property is registered with no metadata, so an element that never sets it reads
        /// false through GetRangeSelectEnabled.
        /// </summary>
        public static readonly DependencyProperty RangeSelectEnabledProperty = DependencyProperty.RegisterAttached(
            StringTable.CachedString709(),
            typeof(bool),
            typeof(RangeSelectTreeView));



        /// <summary>Shift+Click処理用。一つ前のクリック項目</summary>
        private SelectableItem? Is = null;

        /// <summary>範囲選択対象のリスト</summary>
        private List<SelectableItem>? Is_se;


        /// <summary>
        /// マウス押し込み時の挙動
        /// </summary>
        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseDown(e);

            // Clicks whose original source is a Shape, Grid or Border change no check state. Any
            // other FrameworkElement whose DataContext is a SelectableItem is passed on below.
            if (e.OriginalSource is Shape || e.OriginalSource is Grid || e.OriginalSource is Border)
                return;


            // クリックした要素から DataContext を取得
            if (e.OriginalSource is FrameworkElement element && element.DataContext is SelectableItem sl_Value)
            {
                UpdateJkIsChecked(sl_Value);
            }
        }



        /// <summary>
        /// 範囲選択の有効状態を取得する。
        /// </summary>
        public static bool GetRangeSelectEnabled(UIElement element) => (bool)element.GetValue(RangeSelectEnabledProperty);


        /// <summary>
        /// クリック時の挙動　切り替え
        /// </summary>
        /// <param name="sl_Value"></param>
        private void UpdateJkIsChecked(SelectableItem sl_Value)
        {
            // Is_se is taken from the DataContext's cxP on the first click only and reused
            // afterwards.
            var hm = DataContext as HM;

            if (Is_se == null)
                Is_se = hm.cxP;


            // Ctrlキー押下なし ⇒ 選択状態を初期化
            if (!VisualTreeHelper2.IsCtrlDown())
            {
                // 初期化
                Is_se.ForEach(se_c => se_c.cxV = false);
            }



            // Shiftキー押下時 ⇒ 範囲選択
            if (VisualTreeHelper2.IsShiftDown() && Is != null)
            {
                // With Shift held and an anchor in Is, every item between the anchor and the
                // clicked one is checked. Without Ctrl the list was cleared just before, so only
                // that range stays checked.
                List<SelectableItem> items = SetCheckedAsShiftPlusCtrl(Is, sl_Value);

                if (items.Any())
                {
                    // 取得した範囲にいる項目のCheckedをtrue
                    items.ForEach(item => item.cxV = true);
                    // The anchor moves to the last item of the range in list order, which is not
                    // always the clicked one. Example: with the anchor at 5, a click at 2 checks
                    // items 2 to 5 and leaves item 5 as the anchor.
                    Is = items.LastOrDefault();
                }

            }
            else
            {
                // IsChecked状態を反転
                sl_Value.cxV = !sl_Value.cxV;
                // Without Shift, or without an anchor, the clicked item toggles and becomes the
                // new anchor. A plain click on a checked item that is in Is_se first clears it
                // with the rest and then toggles it back to true, so it ends up the only checked
                // item.
                Is = sl_Value;
            }


        }


        /// <summary>
        /// シフト-クリック時の挙動
        /// </summary>
        private List<SelectableItem> SetCheckedAsShiftPlusCtrl(SelectableItem? start_item, SelectableItem? end_item)
        {
            // IndexOf returns -1 for an item not in Is_se; the int? values are never null.
            int? start = Is_se.IndexOf(start_item);
            int? end = Is_se.IndexOf(end_item);

            // if : 検索されたときからの長さで、最小のほうを取る(たぶん前方に探した時はこっち)else : うしろにあった場合(なのだが、最後の要素に)
            int index = (int)((start <= end && start != -1) || end == -1 ? start : end);

            // for : 検索したたぶん, Indexのどっちが後方かの検索 :: end==-1(最初のindexがなし状態)、start==-1(選択判定開始時のもっとも最初の要素で発生。)
            int length = ((start > end) ? (int)(start - end + 1) : (int)(end - start + 1));
            // Worked cases: start 2 and end 5 give index 2 and length 4; start 5 and end 2 give
            // index 2 and length 4; start -1 and end 3 give index 3 and length 1; start 3 and end
            // -1 give index 3 and length 1; both -1 give length 0.
            if (start == -1 && end == -1) length = 0;
            else if (start == -1 || end == -1) length = 1;

            // A zero length gives an empty list, so the caller checks nothing and keeps its
            // anchor.
            List<SelectableItem> items = length > 0 ? Is_se.GetRange(index, length) : new List<SelectableItem>();

            return items;
        }
    }



    public partial class SearchView : UserControl
    {
        public SearchView()
        {
            InitializeComponent();
        }


        #region : ZN_Haberu
        /// <summary>
        /// 文字入力。
        /// </summary>
        private void ReferenceIp_ZN_Haberu(object sender, TextChangedEventArgs e)
        {
            // The search runs when the text is blank or at least three characters long, and is
            // skipped for one or two characters. For example, "ab" does nothing, while "abc" or an
            // emptied box calls FindItem.
            string text = (sender as TextBox)?.Text;
            if (!string.IsNullOrWhiteSpace(text) && text.Length < 3)
                return;

            var m = DataContext as HM;
            m.FindItem();

        }

        /// <summary>
        /// Esc打鍵時の入力。
        /// </summary>
        private void KeyInput_ZN_Haberu(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Escape empties the box and calls FindItem on the DataContext.
            if (e.Key == Key.Escape)
            {
                ((TextBox)sender).Text = "";
                var m = DataContext as HM;
                m.FindItem();
            }
        }


        private void OnKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Ctrl+A and Space are tested separately and each calls its own method on the
            // DataContext; other keys do nothing here.
            if (e.Key == Key.A && Keyboard.Modifiers.HasFlag(ModifierKeys.Control))
            {
                var m = DataContext as HM;
                m.x159971c15b24e08b();
            }

            if (e.Key == Key.Space)
            {
                var m = DataContext as HM;
                m.x5c8488272b186539();
            }

        }
        #endregion
    }
}
