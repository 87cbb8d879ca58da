// The node variants are named by these enums under a second name.
global using TriggerCondition = Model.Condition;
global using SpawnerTemplate = Model.Template;
global using EmitterConfig = Model.Config;
