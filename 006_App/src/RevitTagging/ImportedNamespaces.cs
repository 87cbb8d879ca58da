// A namespace TagExtensions5.cs imports and no file declares (its one member, RemoveTagReferences,
// names nothing from it); declared empty so that the file builds unchanged.
namespace CoreExtensions { }
