namespace App.Styling
{
  /// <summary>
  /// Contiguous 0 to 13.
  /// </summary>
  public enum KeyCode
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
    Value9 = 9,
    Value10 = 10,
    Value11 = 11,
    Value12 = 12,
    Value13 = 13,
    // Callers' obfuscated names, in the obfuscator's sequence (aci, acJ, acj, acK, ... acP: the
    // fourteen slots in order, as App.Curves.NodeKind's OP, Op, OQ ...).
    aci = Value0,
    acJ = Value1,
    acj = Value2,
    acK = Value3,
    ack = Value4,
    acL = Value5,
    acl = Value6,
    acM = Value7,
    acm = Value8,
    acN = Value9,
    acn = Value10,
    acO = Value11,
    aco = Value12,
    acP = Value13,
    // Readable names other callers use: None the zero slot; the others, with no free slot left,
    // appended (a switch names None, Default, Inherit and Auto apart, so they are four values).
    None = Value0,
    Fixed = 14,
    Free = 15,
    Spring = 16,
    Default = 17,
    Inherit = 18,
    Auto = 19,
  }
}
