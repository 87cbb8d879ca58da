/*
 * Keeps a Revit document, a collection of elements and a FilterNode built either fresh or from a
 * saved query, and fills Results with table rows for the elements that pass the filter. Setting
 * UseSelection pushes its value into the filter's AutoRefresh flag and notifies the filter.
 * Refresh reads Elements, Settings and UseSelection, and replaces the contents of Results.
 * CreateQuery and Reload convert between the FilterNode and the saved query form through
 * ElementService.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;
using App.Collections;
using App.Lookups;
using App.Sections;
using App.Strings;
using ElementFiltering;
using Families;
using Items;
using RevitToolsCore;
using x24566c21d4b81933;
using CriteriaFilters;

namespace App.Ribbon.Browser
{
    /// <summary>
    /// 演算対象の構成情報
    /// </summary>
    public class ElementFilter2 : ViewModelBase
    {
        /// <summary>
        /// Revitドキュメント
        /// </summary>
        public Document Document { get; }
        /// <summary>
        /// 演算対象モデル要素
        /// </summary>
        public RangeObservableCollection<Element> Elements { get; }

        /// <summary>
        /// フィルタとして保持する要素情報
        /// </summary>
        public FilterNode Settings
        {
            get => _filterSetting;
            private set => SetProperty(ref _filterSetting, value);
        }
        private FilterNode _filterSetting;

        /// <summary>
        /// フィルタ結合情報
        /// </summary>
        public bool UseSelection
        {
            get => _isAndCondition;
            set
            {
                SetProperty(ref _isAndCondition, value);
                // This runs on every assignment, even when SetProperty finds the value unchanged,
                // so the filter is notified again each time.
                OnFilterLogicChanged();
            }
        }

        private bool _isAndCondition;


        /// <summary>
        /// フィルタを適用した情報
        /// </summary>
        public RangeObservableCollection<TableRowItem> Results
        {
            get => _results;
            private set => SetProperty(ref _results, value);
        }


        /// <summary>
        /// Refresh only clears and refills this collection and never assigns a new one, so anything
        /// bound to it keeps the same instance.
        /// </summary>
        private RangeObservableCollection<TableRowItem> _results = new RangeObservableCollection<TableRowItem>();

        /// <param name="document"></param>
        /// <param name="elements"></param>
        /// <param name="autoRefresh"></param>
        /// <param name="settings"></param>
        public ElementFilter2(Document document, RangeObservableCollection<Element> elements, bool autoRefresh, IdFilterSettings settings = null)
        {
            Document = document;
            this.Elements = elements;

            if (settings == null)
            {
                //フィルタ設定を作成する
                Settings = new FilterNode(Document, this.Elements, autoRefresh);
            }
            else
            {
                //保存された設定からフィルタを作成する
                Settings = ElementService.CreateFilter(settings.Query, this);
            }
        }

        /// <summary>
        /// フィルタ解析データから表示ビューを構成できるように内容をセットアップする
        /// </summary>
        /// <param name="settings"></param>
        public void Reload(IdFilterSettings settings)
        {
            // UseSelection is set first, so OnFilterLogicChanged acts on the FilterNode that is
            // about to be replaced, and the new FilterNode from the next line does not get that
            // update.
            UseSelection = settings.Inverted;
            Settings = ElementService.CreateFilter(settings.Query, this);
        }

        /// <summary>
        /// オブジェクトから、保存されたデータを作成する
        /// </summary>
        /// <returns></returns>
        public IParentItem CreateQuery()
        {
            //フィルタ内容をIParentItemデータとして返す
            return ElementService.ToQuery(Settings);
        }


        /// <summary>
        /// 演算対象でフィルタを演算する
        /// </summary>
        public void Refresh()
        {
            List<TableRowItem> finalResults = new List<TableRowItem>();

            //指定対象パラメータが未指定であればリストを空にして終了する
            if (Elements == null || !Elements.Any())
            {
                Results.Clear();
            }
            else
            //対象パラメータの各フィルタが指定無し状態であれば、全要素の値情報のみでリストを作る
            if (!UseSelection)
            {
                Results.Clear();
                // When filtering is off, every element gets a row built with an empty flag list,
                // and no rules are evaluated.
                Results.AddRange(CommandCatalog.BuildRows(Document, Elements, new List<OptionalFlag>()));
            }
            else
            {
                //フィルタ演算を行うための情報を3種類用意する(各parameterの値一覧/フィルタデータ/データ毎の値番号管理)
                IParentItem filters = ElementService.ToQuery(Settings);

                // An invalid filter empties Results instead of leaving rows from an earlier run.
                if(!Settings.IsValid())
                {
                    Results.Clear();
                    return;
                }

                //filtersに含まれるフィルターのみを最終使用とする
                ImageHelper.PrepareFilters(filters);

                List<FilterRule> data = ElementFilters.GetRules(filters).ToList();
                // Only rules that implement IItemBase contribute their Info, and each Info is cast
                // to ElementItem. These items decide which values BuildRows prepares for each row.
                List<ElementItem> va1Sets =
                    data
                    .OfType<IItemBase>()
                    .Select(x => x.Info)
                    .Cast<ElementItem>()
                    .ToList();

                //パラメータごとの値群を用意する
                List<TableRowItem> viewFilterTargets = CommandCatalog.BuildRows(Document, Elements, va1Sets);

                //フィルタ未定義であれば全ての要素を表示
                if(data.Any()==false)
                {
                    //全オブジェクトを表示するフィルタ演算結果を作って返す
                    finalResults.AddRange(viewFilterTargets);
                }
                else
                {
                    var pp = new ProgressReporter();

                    // The progress total is the element count, and the loop below advances it once
                    // per element.
                    pp.Start("フィルタ実行中", Elements.Count, StringTable.FilterProgressDetail());

                    // Rows are read as viewFilterTargets[i], so this loop depends on BuildRows
                    // returning one row per element, in the same order as Elements.
                    for (int i = 0; i < Elements.Count; i++)
                    {
                        //対象要素を取得する
                        Element element = Elements[i];

                        //パラメータ毎の値を取得する
                        TableRowItem viewFilterTarget = viewFilterTargets[i];

                        // If the step returns ReportOutcome, the run stops and Results keeps its
                        // previous contents, because the clear and refill further down are never
                        // reached.
                        if(pp.Step(null) == ButtonResult.ReportOutcome)
                        {
                            pp.Close();
                            return;
                        }

                        System.Nullable<bool> work = ElementFilters.Evaluate(viewFilterTarget, filters);

                        // Evaluate returns a nullable bool. Only true adds the row, so both false
                        // and null leave it out.
                        if (work==true)
                        {
                            //表示要素に一致した要素をリストアップする
                            finalResults.Add(viewFilterTarget);
                        }
                    }

                    pp.Close();

                }

                //演算結果を逐次反映する
                Results.Clear();
                // Rows are added in element order, because finalResults is filled by index.
                Results.AddRange(finalResults);
            }
        }

        /// <summary>
        /// フィルタリングの設定が変更された
        /// </summary>
        private void OnFilterLogicChanged()
        {
            // AutoRefresh always matches UseSelection, and it is updated before OnElementsChanged
            // is called.
            Settings.AutoRefresh = UseSelection;
            Settings.OnElementsChanged();
        }

    }
    public class LookupNames : BaseItem
    {
        #region プロパティ

        public string Label { get; set; }
        public string Value { get; set; }


        #endregion
    }
}
