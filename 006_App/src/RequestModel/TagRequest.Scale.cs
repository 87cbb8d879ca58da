namespace RequestModel
{
    /// <summary>The view scale a setting row's request was made for (TagExtensions3.FillMissingScales: unset is NaN, loaded settings without one get 100).</summary>
    public partial class TagRequest
    {
        private double scale = double.NaN;

        public double GetScale() => scale;

        public void SetScale(double value) => scale = value;
    }
}
