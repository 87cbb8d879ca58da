// The part's files use the base model, the bindable marker and the sample model without importing their namespaces;
// these imports make them visible.
global using x1fdc9f931fe6afce;
global using ShapeModels;
global using ModelBases;
