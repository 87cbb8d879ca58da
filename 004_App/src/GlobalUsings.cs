// The part's files use the base model, the bindable marker and the sample model without importing their namespaces;
// these imports make them visible.
global using x1fdc9f931fe6afce;
global using x22e585460b2c5857;
global using x6a2cd1f8a574f009;
