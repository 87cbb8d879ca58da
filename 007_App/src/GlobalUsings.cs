// The part's files use the base model without importing it, and the logger under the name the
// rest of the program gives it.
global using ModelBases;
global using Logger = Diagnostics.Logger;
// Handler's base is the reflected-method node of 001 (003's ComponentBase under its 001 name).
global using ComponentBase = ComputeNodes.NodeBase;
