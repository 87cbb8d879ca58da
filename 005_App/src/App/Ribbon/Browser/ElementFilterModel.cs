/*
 * Keeps a live list of the document's elements filtered by two id sets and the rules held in
 * Context.Criteria. Collector supplies the ids that seed the query and Selector supplies an id set
 * used as a rule. One handler is subscribed to both, so a change in either rebuilds the list
 * through UpdateElements. ApplySettings loads both id sets without triggering that handler and
 * then rebuilds once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using App.Collections;
using App.Strings;
using ConfigurationModels;
using ElementFiltering;
using FilterRules;
using LinkSelection;
using x24566c21d4b81933;
using FilterRule = Items.FilterRule;

namespace App.Ribbon.Browser {
    ///<summary> Модель представления для формирования фильтра элементов </summary>
    public class ElementFilterModel: ViewModelBase {
        ///<summary> Документ </summary>
        public Document Document { get; }
        ///<summary> Модель настроек </summary>
        public FilterContext Context { get; set; }
        public ElementCollector Collector { get; }
        public ElementSelector Selector { get; }
        private RangeObservableCollection<Element> _filteredList = new RangeObservableCollection<Element>();
        ///<summary> Результат фильтрации элементов </summary>
        public RangeObservableCollection<Element> Elements {
            get {
                return _filteredList;
            }
            private set => this.x7cdfa58fb3f329a1(ref _filteredList, value, StringTable.awR());
        }
        ///<summary> Конструктор </summary>
        ///<param name="document">Документ</param>
        ///<param name="context">Модель настроек</param>
        public ElementFilterModel(Document document, FilterContext context) {
            Document = document;
            Context = context;
            Collector = new ElementCollector(document, context);
            // Collector and Selector share the same handler, so a change in either one reruns the
            // full query.
            Collector.AddChangedHandler(CategoryListChangedTrigger);
            Selector = new ElementSelector(document, context);
            Selector.AddChangedHandler(CategoryListChangedTrigger);
        }
        ///<summary> Конструктор </summary>
        ///<param name="document">Документ</param>
        ///<param name="context">Модель настроек</param>
        ///<param name="settings">Настройки</param>
        public ElementFilterModel(Document document, FilterContext context, IdFilterSettings settings): this(document, context) {
            // If settings is null nothing is loaded, and Elements stays empty until Collector or
            // Selector reports a change.
            ApplySettings(settings);
        }
        ///<summary> Настройка по настройкам </summary>
        ///<param name="settings">Настройки</param>
        public void ApplySettings(IdFilterSettings settings) {
            if (settings != null) {
                // The handlers are detached so that the two SetIds calls below do not each run a
                // query. The list is rebuilt once after both id sets are in place.
                Collector.RemoveChangedHandler(CategoryListChangedTrigger);
                Selector.RemoveChangedHandler(CategoryListChangedTrigger);
                Collector.SetIds(settings.IncludedIds);
                Selector.SetIds(settings.ExcludedIds);
                UpdateElements();
                // The handlers are reattached only after the rebuild, which keeps later user
                // changes live.
                Collector.AddChangedHandler(CategoryListChangedTrigger);
                Selector.AddChangedHandler(CategoryListChangedTrigger);
            }
        }
        /// <summary> Обновление списка фильтрации при изменении выбора пользователем </summary>
        private void CategoryListChangedTrigger(object sender, EventArgs e)
        {
            UpdateElements();
        }
        private void UpdateElements()
        {
            // The same collection instance is cleared and refilled rather than replaced, so views
            // bound to Elements see the change without a new property notification.
            Elements.Clear();
            QueryContext query = DF.x81adbce9e8a922dd(Collector.GetIds());
            // Selector's ids become a hash set inside an IdSetFilter, which is then passed as one
            // of the four rules.
            mm idRule = new IdSetFilter { Ids = Selector.GetIds().ToHashSet() };
            mN criteriaRule = Context.Criteria.ctL;
            FlagRule flagRule = Context.Criteria.ctl;
            TypeSetFilter typeRule = Context.Criteria.ctM;
            FilterRule provider = Context.Criteria.ctm;
            ModelOptions options = new ModelOptions {
                Context = query,
                Rules = new List<IFilterCondition> { idRule, criteriaRule, flagRule, typeRule },
                Provider = provider
            };
            Elements.AddRange(ElementFilters.CollectElements(Document, options, true, true, false));
        }
    }
}
