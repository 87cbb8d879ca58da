// The part's files use the base model without importing it, and name a few types and the
// logger the way the rest of the program names them.
global using x6a2cd1f8a574f009;
global using Logger = Diagnostics.Logger;
global using TriggerCondition = Model.Condition;
global using SpawnerTemplate = Model.Template;
global using EmitterConfig = Model.Config;
global using Tracing;
