// A namespace TagExtensions5.cs imports and no file declares (its one member, RemoveTagReferences,
// names nothing from it); declared empty so that the file builds unchanged.
namespace CoreExtensions { }

// Namespaces TagExtensions3.cs imports and no file declares (nothing it names comes from them);
// declared empty so that the file builds unchanged.
namespace CollectionUtilities { }
namespace CoreModel { }
namespace Layouts { }
namespace TreeUtilities { }
namespace Visuals { }

// Namespaces TagExtensions2.cs imports and no file of the part declares (nothing it names comes
// from them); declared empty so that the file builds unchanged.
namespace Parameters { }
namespace TypeIds { }

// A namespace TagExportContext.cs imports: its one class, ViewHelper, only handed GetActiveView on to
// KeyHelpers.ActiveViewAccessor, which the file now names by an alias; declared empty so that the
// file builds unchanged.
namespace ViewUtilities { }
