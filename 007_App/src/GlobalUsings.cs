// The part's files use the base model and geometry model without importing them.
global using x6a2cd1f8a574f009;
