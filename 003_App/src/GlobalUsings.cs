// Part 003's files import the namespace of their core model types (IValued, IAmount, EntityBase,
// QueryConfig...) under two names: App.Core, where they are declared
// (App/Core/CoreModels.cs), and Numerics3 (53 files; App/Model/TargetNode.cs names
// Numerics3.QueryConfig). Numerics3 stands for App.Core here.
global using App.Core;

// 003's message log is part 001's Diagnostics.Logger (Diagnostics2.Logger keeps only what that
// does not).
global using Logger = Diagnostics.Logger;

namespace Numerics3 { }
