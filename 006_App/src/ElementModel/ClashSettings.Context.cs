using ScheduleModel;

namespace ElementModel
{
    /// <summary>The settings' view context: the view of the run, its scale and frame.</summary>
    public partial class ClashSettings
    {
        private ExclusionRule context = new ExportTransformContext();

        public ExclusionRule GetContext() => context;

        public void SetContext(ExclusionRule value) => context = value;

        private SettingsModels.LayoutRules rules;

        public SettingsModels.LayoutRules GetRules() => rules;

        public void SetRules(SettingsModels.LayoutRules value) => rules = value;

        public Autodesk.Revit.DB.Document GetDocument() => context.GetView()?.Document;
    }
}
