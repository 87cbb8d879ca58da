// 005's records read the property tags of PropertyTags and the record contracts of
// x1fdc9f931fe6afce and RecordContracts under those names, under Core and under Annotations; one
// import makes the one set visible to all of them.
global using PropertyTags;
global using x1fdc9f931fe6afce;
global using RecordContracts;

// 005's message log and copies are part 001's Diagnostics.Logger and Cloner (AssemblyHooks.Logger
// and ObjectCloner keep only what those do not).
global using Logger = Diagnostics.Logger;
global using Cloner = Diagnostics.Cloner;
