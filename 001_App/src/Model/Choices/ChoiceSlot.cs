namespace Model.Choices
{
  /// <summary>
  /// Contiguous 0 to 8, nine members.
  /// </summary>
  public enum ChoiceSlot
  {
    Value0 = 0,
    Value1 = 1,
    Value2 = 2,
    Value3 = 3,
    Value4 = 4,
    Value5 = 5,
    Value6 = 6,
    Value7 = 7,
    Value8 = 8,

    // The host's filter-rule comparisons, as the rule editor (Geometry5.ParameterChoices) and the
    // rule readers name them; Default is the first, Equal.
    Slot1 = Value0, Equal = Value0, Default = Value0,
    // An id value record (Mapping.ObjectFactory.CreateValueRecord) matches the number itself.
    Number = Value0,
    Slot2 = Value1, NotEqual = Value1,
    Slot3 = Value2, Less = Value2,
    Slot4 = Value3, LessOrEqual = Value3,
    Slot5 = Value4, GreaterOrEqual = Value4,
    Slot6 = Value5, Greater = Value5,
    Slot7 = Value6, Contains = Value6,
    Slot8 = Value7, BeginsWith = Value7,
    Slot9 = Value8, EndsWith = Value8,

    // The data kinds App.Conditions describes, in the order it lists them.
    sglBlank = Value0,
    sglNull = Value1,
    geometryPlan = Value2,
    geometryLine = Value3,
    geometryCircle = Value4,
    geometryArc = Value5,
    sglNaN = Value6,
    dblNaN = Value7,
    lngNaN = Value8,
  }
}
