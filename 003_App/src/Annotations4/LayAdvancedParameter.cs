/*
 * Declares property attributes, each a subclass of Descriptor that overrides some of Rank, Index,
 * Offset, Height and Label with fixed values held in readonly fields. Any property a class does
 * not override keeps whatever the base class returns. Each label comes from a StringTable call in
 * a field initializer, so it is fetched again every time an instance is constructed, for example
 * each time reflection creates the attribute. Several classes carry identical values and label
 * sources, so editing one leaves its twins unchanged.
 */
using Contouring.Text;

namespace Annotations4
{
    /// <summary>
    /// Carries Rank 1, Index 1 and Offset -2; it differs from RuleKappa only in Index being 1
    /// instead of -1, and has its own label.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class RuleAlpha : Descriptor
    {
        public override int Rank => rank;
        public override int Index => index;
        public override int Offset => offset;
        public override string Label => label;
        private readonly int rank = 1;
        private readonly int index = 1;
        private readonly int offset = -2;
        private readonly string label = StringTable.RuleAlphaLabel();
    }

    /// <summary>
    /// RuleBeta through RuleIota have no AttributeUsage of their own, so the inherited usage
    /// decides where they may be applied; each of these eight sets only Rank 1 and its own label.
    /// </summary>
    public class RuleBeta : Descriptor
    {
        public override int Rank => rank;
        public override string Label => label;
        private readonly int rank = 1;
        private readonly string label = StringTable.RuleBetaLabel();
    }

    public class RuleGamma : Descriptor
    {
        public override int Rank => rank;
        public override string Label => label;
        private readonly int rank = 1;
        private readonly string label = StringTable.RuleGammaLabel();
    }

    public class RuleDelta : Descriptor
    {
        public override int Rank => rank;
        public override string Label => label;
        private readonly int rank = 1;
        private readonly string label = StringTable.RuleDeltaLabel();
    }

    public class RuleEpsilon : Descriptor
    {
        public override int Rank => rank;
        public override string Label => label;
        private readonly int rank = 1;
        private readonly string label = StringTable.RuleEpsilonLabel();
    }

    public class RuleZeta : Descriptor
    {
        public override int Rank => rank;
        public override string Label => label;
        private readonly int rank = 1;
        private readonly string label = StringTable.RuleZetaLabel();
    }

    public class RuleEta : Descriptor
    {
        public override int Rank => rank;
        public override string Label => label;
        private readonly int rank = 1;
        private readonly string label = StringTable.RuleEtaLabel();
    }

    public class RuleTheta : Descriptor
    {
        public override int Rank => rank;
        public override string Label => label;
        private readonly int rank = 1;
        private readonly string label = StringTable.RuleThetaLabel();
    }

    public class RuleIota : Descriptor
    {
        public override int Rank => rank;
        public override string Label => label;
        private readonly int rank = 1;
        private readonly string label = StringTable.RuleIotaLabel();
    }

    /// <summary>
    /// Carries Rank 1, Index -1 and Offset -2 with the RuleKappaLabel text; RuleXi, RuleSigma and
    /// RuleFinal repeat all four values, so through the Descriptor properties they read the same
    /// and differ only by type.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class RuleKappa : Descriptor
    {
        public override int Rank => rank;
        public override int Index => index;
        public override int Offset => offset;
        public override string Label => label;
        private readonly int rank = 1;
        private readonly int index = -1;
        private readonly int offset = -2;
        private readonly string label = StringTable.RuleKappaLabel();
    }

    /// <summary>
    /// Overrides only Label, taken from GetString144; RuleRho uses the same source, so the two read
    /// identically.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class RuleLambda : Descriptor
    {
        public override string Label => label;
        private readonly string label = StringTable.GetString144();
    }

    /// <summary>
    /// Index 4 with RuleMuLabel; RulePsi sets the same index and the same label source.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class RuleMu : Descriptor
    {
        public override int Index => index;
        public override string Label => label;
        private readonly int index = 4;
        private readonly string label = StringTable.RuleMuLabel();
    }

    /// <summary>
    /// Index 3 with RuleNuLabel; RuleAlt matches it exactly, while RuleAltBeta and RuleAltGamma
    /// share Index 3 with other labels.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class RuleNu : Descriptor
    {
        public override int Index => index;
        public override string Label => label;
        private readonly int index = 3;
        private readonly string label = StringTable.RuleNuLabel();
    }

    /// <summary>
    /// Same four values as RuleKappa, label source included.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class RuleXi : Descriptor
    {
        public override int Rank => rank;
        public override int Index => index;
        public override int Offset => offset;
        public override string Label => label;
        private readonly int rank = 1;
        private readonly int index = -1;
        private readonly int offset = -2;
        private readonly string label = StringTable.RuleKappaLabel();
    }

    /// <summary>
    /// Overrides only Label; RuleAltEpsilon reads the same RuleOmicronLabel text.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class RuleOmicron : Descriptor
    {
        public override string Label => label;
        private readonly string label = StringTable.RuleOmicronLabel();
    }

    /// <summary>
    /// Index 2 and Offset -2 without a Rank override, so Rank stays at the base value.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class RulePi : Descriptor
    {
        public override int Index => index;
        public override int Offset => offset;
        public override string Label => label;
        private readonly int index = 2;
        private readonly int offset = -2;
        private readonly string label = StringTable.RulePiLabel();
    }

    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class RuleRho : Descriptor
    {
        public override string Label => label;
        private readonly string label = StringTable.GetString144();
    }

    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class RuleSigma : Descriptor
    {
        public override int Rank => rank;
        public override int Index => index;
        public override int Offset => offset;
        public override string Label => label;
        private readonly int rank = 1;
        private readonly int index = -1;
        private readonly int offset = -2;
        private readonly string label = StringTable.RuleKappaLabel();
    }

    /// <summary>
    /// RuleTau and RuleUpsilon differ only in the sign of Height, 1 against -1, and in their
    /// labels.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class RuleTau : Descriptor
    {
        public override int Height => height;
        public override string Label => label;
        private readonly int height = 1;
        private readonly string label = StringTable.RuleTauLabel();
    }

    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class RuleUpsilon : Descriptor
    {
        public override int Height => height;
        public override string Label => label;
        private readonly int height = -1;
        private readonly string label = StringTable.RuleUpsilonLabel();
    }

    /// <summary>
    /// Rank 1, Height -1 and Offset -3, the lowest Offset set by any class here.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class RulePhi : Descriptor
    {
        public override int Rank => rank;
        public override int Height => height;
        public override int Offset => offset;
        public override string Label => label;
        private readonly int rank = 1;
        private readonly int height = -1;
        private readonly int offset = -3;
        private readonly string label = StringTable.RulePhiLabel();
    }

    /// <summary>
    /// Offset 1 is the only positive Offset in this set; nothing else besides Label is overridden.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class RuleChi : Descriptor
    {
        public override int Offset => offset;
        public override string Label => label;
        private readonly int offset = 1;
        private readonly string label = StringTable.RuleChiLabel();
    }

    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class RulePsi : Descriptor
    {
        public override int Index => index;
        public override string Label => label;
        private readonly int index = 4;
        private readonly string label = StringTable.RuleMuLabel();
    }

    /// <summary>
    /// Index 1 with Offset -1 and no Rank, unlike RuleAlpha, which pairs Index 1 with Offset -2 and
    /// Rank 1.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class RuleOmega : Descriptor
    {
        public override int Index => index;
        public override int Offset => offset;
        public override string Label => label;
        private readonly int index = 1;
        private readonly int offset = -1;
        private readonly string label = StringTable.RuleOmegaLabel();
    }

    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class RuleAlt : Descriptor
    {
        public override int Index => index;
        public override string Label => label;
        private readonly int index = 3;
        private readonly string label = StringTable.RuleNuLabel();
    }

    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class RuleAltBeta : Descriptor
    {
        public override int Index => index;
        public override string Label => label;
        private readonly int index = 3;
        private readonly string label = StringTable.RuleAltBetaLabel();
    }

    /// <summary>
    /// Index 3 like RuleNu, but also Offset -1 and its own label.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class RuleAltGamma : Descriptor
    {
        public override int Index => index;
        public override int Offset => offset;
        public override string Label => label;
        private readonly int index = 3;
        private readonly int offset = -1;
        private readonly string label = StringTable.RuleAltGammaLabel();
    }

    /// <summary>
    /// Index 6, the highest Index set by any class here.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class RuleAltDelta : Descriptor
    {
        public override int Index => index;
        public override string Label => label;
        private readonly int index = 6;
        private readonly string label = StringTable.RuleAltDeltaLabel();
    }

    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class RuleAltEpsilon : Descriptor
    {
        public override string Label => label;
        private readonly string label = StringTable.RuleOmicronLabel();
    }

    /// <summary>
    /// The fourth class carrying RuleKappa's exact values and label source.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class RuleFinal : Descriptor
    {
        public override int Rank => rank;
        public override int Index => index;
        public override int Offset => offset;
        public override string Label => label;
        private readonly int rank = 1;
        private readonly int index = -1;
        private readonly int offset = -2;
        private readonly string label = StringTable.RuleKappaLabel();
    }
}
