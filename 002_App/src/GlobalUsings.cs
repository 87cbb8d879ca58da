// The part's files use the base model, the spec contract, the dynamic-input contract and the
// string table without importing their namespaces; these imports make them visible.
global using cca;
global using DynamicInputs;
global using ModelBases;
global using ShapeSpecs;
