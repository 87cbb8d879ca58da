// The namespace that 005 imports for its type-tree helpers (am, an, ao); none of them is written yet.
namespace x2a0e6201bcc55f9d { }
