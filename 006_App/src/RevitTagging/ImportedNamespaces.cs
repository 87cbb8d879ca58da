// A namespace TagExtensions5.cs imports (its one member, RemoveTagReferences,
// names nothing from it); declared empty so that the file builds unchanged.
namespace CoreExtensions { }

// Namespaces TagExtensions3.cs imports (nothing it names comes from them);
// declared empty so that the file builds unchanged.
namespace CollectionUtilities { }
namespace CoreModel { }
namespace Layouts { }
namespace TreeUtilities { }
namespace Visuals { }

// Namespaces TagExtensions2.cs imports (nothing it names comes from them); declared empty so that the file builds unchanged.
namespace Parameters { }
namespace TypeIds { }

// A namespace TagExportContext.cs imports (GetActiveView comes from KeyHelpers.ActiveViewAccessor,
// which the file names by an alias); declared empty so that the
// file builds unchanged.
namespace ViewUtilities { }
