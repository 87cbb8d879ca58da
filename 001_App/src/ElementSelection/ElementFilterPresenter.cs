/*
 * Turns a Revit document and a shared element collection into display records, filtered by an
 * editable filter group. The constructor and LoadSettings build that group, either fresh or by
 * converting a saved query's filter, and ExportSettings converts it back to a graph. Setting
 * IsLiveUpdate stores the flag in the filter group and refreshes the group. UpdateResults rebuilds
 * Results: with the flag off it lists every element, and with it on it evaluates the exported and
 * pruned graph against one record per element.
 */
using System.Diagnostics;
using System.Linq;

namespace ElementSelection
{
    public class ElementFilterPresenter : global::App.Models.ViewModelBase
    {
        private bool isLiveUpdate;

        private FilterGroup filterModel;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly global::Autodesk.Revit.DB.Document sourceDocument;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly global::App.Collections.RangeObservableCollection<global::Autodesk.Revit.DB.Element> elements;

        public global::Autodesk.Revit.DB.Document SourceDocument => sourceDocument;

        public global::App.Collections.RangeObservableCollection<global::Autodesk.Revit.DB.Element> Elements => elements;

        public FilterGroup FilterModel
        {
            get { return filterModel; }
            private set
            {
                this.SetProperty(ref filterModel, value, global::Resources.StringTable.FilterModelKey());
            }
        }

        public bool IsLiveUpdate
        {
            get { return isLiveUpdate; }
            set
            {
                this.SetProperty(ref isLiveUpdate, value, global::Resources.StringTable.IsLiveUpdateKey());
                ApplyLiveUpdate();
            }
        }

        public global::App.Collections.RangeObservableCollection<global::WpfDialog.SpanRecord> Results
        {
            get
            {
                return results;
            }

            private set
            {
                this.SetProperty(ref results, value, global::Resources.StringTable.ResultsKey());
            }
        }

        private global::App.Collections.RangeObservableCollection<global::WpfDialog.SpanRecord> results = new global::App.Collections.RangeObservableCollection<global::WpfDialog.SpanRecord>();

        public ElementFilterPresenter(
            global::Autodesk.Revit.DB.Document document, global::App.Collections.RangeObservableCollection<global::Autodesk.Revit.DB.Element> elements, bool isLiveUpdate, global::FilterModel.ElementQuery query = null
        )
        {
            sourceDocument = document;
            this.elements = elements;
            // The backing field is set directly because the property setter calls ApplyLiveUpdate,
            // which would dereference FilterModel while it is still null.
            this.isLiveUpdate = isLiveUpdate;
            // Without a saved query a fresh group is built over the same document and elements;
            // otherwise the saved filter is converted, with this presenter passed in.
            if ((query == null))
            {
                FilterModel = new FilterGroup(this.SourceDocument, this.Elements, isLiveUpdate);
            }
            else
            {
                FilterModel = global::Geometry5.ParameterChoices.ConvertDataGroup(query.Filter, this);
            }
        }

        public void LoadSettings(
            global::FilterModel.ElementQuery query
        )
        {
            // Setting the property runs ApplyLiveUpdate against the group that is current before
            // the next line replaces it.
            IsLiveUpdate = query.IsInverted;
            FilterModel = global::Geometry5.ParameterChoices.ConvertDataGroup(query.Filter, this);
        }

        public global::App.Graph.IParentNode ExportSettings() => global::Geometry5.ParameterChoices.ToDataGroup(FilterModel);

        public void UpdateResults()
        {
            global::System.Collections.Generic.List<global::WpfDialog.SpanRecord> matches = new global::System.Collections.Generic.List<global::WpfDialog.SpanRecord>();

            // A null or empty element collection clears the results and skips all record building.
            if ((this.Elements == null)
                || !this.Elements.Any())
            {
                Results.Clear();
            }
            else if (!this.IsLiveUpdate)
            {
                // With the flag off no conditions apply, so every element becomes a record, built
                // with an empty option list.
                Results.Clear();
                Results.AddRange(
                    global::Geometry5.RibbonHelpers.BuildElementRecords(this.SourceDocument, this.Elements, new global::System.Collections.Generic.List<global::Model.Groups.OptionalFlag>()));
            }
            else
            {
                global::App.Graph.IParentNode root;
                root = global::Geometry5.ParameterChoices.ToDataGroup(FilterModel);

                // An invalid filter yields an empty result rather than the unfiltered list.
                if (!FilterModel.IsValid())
                {
                    Results.Clear();
                }
                else
                {
                    // Pruning works on the exported graph, so FilterModel itself is left
                    // unchanged.
                    global::RevitHelpers.GeneralExtensions.PruneInvalidNodes(root);

                    global::System.Collections.Generic.List<global::App.Graph.FilterItem> conditions = global::App.Conditions.ObjectExtensions.FlattenDynamic(root).ToList();

                    // The parents of the flattened conditions are cast to DataItem and passed to
                    // the record builder; the cast throws if a parent is of any other type.
                    global::System.Collections.Generic.List<global::App.Graph.DataItem> dataItems =
                        conditions.OfType<global::App.Graph.IGraphNode>().Select(node => node.Parent).Cast<global::App.Graph.DataItem>().ToList();


                    global::System.Collections.Generic.List<global::WpfDialog.SpanRecord> records =
                        global::Geometry5.RibbonHelpers.BuildElementRecords(this.SourceDocument, this.Elements, dataItems);

                    // If pruning leaves no conditions, every record counts as a match.
                    if (!conditions.Any())
                    {
                        matches.AddRange(records);
                    }
                    else
                    {
                        global::Geometry5.ProgressTracker progress = new global::Geometry5.ProgressTracker();

                        progress.Start(
                            global::Resources.StringTable.ProgressTitle(),
                            this.Elements.Count,
                            global::Resources.StringTable.ProgressMessage());

                        // records[i] is paired with Elements[i], so this loop relies on the
                        // builder returning one record per element, in the same order.
                        for (int i = 0; i < this.Elements.Count; i++)
                        {
                            Autodesk.Revit.DB.Element element = this.Elements[i];
                            global::WpfDialog.SpanRecord record = records[i];

                            // When the tracker reports Kind4, the method resets it and returns
                            // before touching Results, so the previous results stay visible.
                            if (progress.Update(null) == global::Models2.NameKind.Kind4)
                            {
                                progress.Reset();

                                return;
                            }

                            // A null evaluation counts as no match, through GetValueOrDefault.
                            bool? isMatch = global::App.Conditions.ObjectExtensions.EvaluateCondition(record, root);

                            if (isMatch.GetValueOrDefault())
                            {
                                matches.Add(record);
                            }
                        }

                        progress.Reset();
                    }


                    // Results are replaced only after the full pass, so a partial match list never
                    // reaches the bound collection.
                    Results.Clear();
                    Results.AddRange(matches);
                }
            }
        }

        private void ApplyLiveUpdate()
        {
            FilterModel.AutoRefresh = IsLiveUpdate;

            FilterModel.Refresh();
        }
    }
}
