// The part's files use the base model, the spec contract, the dynamic-input contract and the
// string table without importing their namespaces; these imports make them visible.
global using cca;
global using x4601eddca92b1660;
global using x6a2cd1f8a574f009;
global using ShapeSpecs;
