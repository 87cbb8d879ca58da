/*
 * Exposes a NumericUpDown to UI Automation as a spinner that supports the RangeValue pattern. The
 * provider members read the owner's decimal Value, Minimum, Maximum and Increment and convert them
 * to double, with Increment serving as both the small and the large change. SetValue converts the
 * other way and checks enablement and range before assigning the owner's Value. RaiseValueChanged
 * reports an old and a new value to automation clients as a Value property change.
 */
using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using Fentetor.Lib.Controls;

namespace Fentetor.Lib.Automation;

public class RangeValueAutomationPeer(NumericUpDown owner) : FrameworkElementAutomationPeer(owner), IRangeValueProvider
{
    double IRangeValueProvider.Value => (double)Owner().Value;
    double IRangeValueProvider.Minimum => (double)Owner().Minimum;
    double IRangeValueProvider.Maximum => (double)Owner().Maximum;
    double IRangeValueProvider.SmallChange => (double)Owner().Increment;
    double IRangeValueProvider.LargeChange => (double)Owner().Increment;
    bool IRangeValueProvider.IsReadOnly => Owner().IsReadOnly;

    public override object GetPattern(PatternInterface patternType)
    {
        // Returning this peer for RangeValue lets clients reach the explicit IRangeValueProvider
        // members; every other pattern falls back to the base peer.
        return patternType == PatternInterface.RangeValue ? this : base.GetPattern(patternType);
    }

    protected override string GetClassNameCore()
    {
        return nameof(NumericUpDown);
    }

    protected override AutomationControlType GetAutomationControlTypeCore()
    {
        return AutomationControlType.Spinner;
    }

    internal void RaiseValueChanged(decimal oldValue, decimal newValue)
    {
        RaisePropertyChangedEvent(RangeValuePatternIdentifiers.ValueProperty, (double)oldValue, (double)newValue);
    }

    private NumericUpDown Owner()
    {
        return (NumericUpDown)base.Owner;
    }

    void IRangeValueProvider.SetValue(double value)
    {
        if (!IsEnabled()) throw new ElementNotEnabledException();
        // The explicit cast throws OverflowException for NaN, for infinities and for magnitudes
        // beyond decimal's range, and it does so before the range check runs.
        decimal dValue = (decimal)value;
        var owner = Owner();
        // The bounds are inclusive, so a value equal to Minimum or Maximum is accepted.
        if (dValue < owner.Minimum || dValue > owner.Maximum) throw new ArgumentOutOfRangeException("value");
        owner.Value = dValue;
    }
}
