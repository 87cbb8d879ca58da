/*
 * Carries a primary element, an MEP section and two further elements for one operation, all null
 * until assigned. Callers fill in only the members they need, so readers must null-check each one.
 * The properties are virtual so subclasses can change how each is stored.
 */
using System.Diagnostics;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;

namespace ElementModels
{
  public class ElementContext
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Element primaryElement = (Element) null;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private MEPSection mepSection = (MEPSection) null;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Element secondaryElement = (Element) null;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Element tertiaryElement = (Element) null;

    public virtual Element PrimaryElement
    {
      get => this.primaryElement;
      set => this.primaryElement = value;
    }

    public virtual MEPSection MepSection
    {
      get => this.mepSection;
      set => this.mepSection = value;
    }

    public virtual Element SecondaryElement
    {
      get => this.secondaryElement;
      set => this.secondaryElement = value;
    }

    public virtual Element TertiaryElement
    {
      get => this.tertiaryElement;
      set => this.tertiaryElement = value;
    }

  }

}
