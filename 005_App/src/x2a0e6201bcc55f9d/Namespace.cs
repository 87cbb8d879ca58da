// The namespace 005 imports for its type-tree helpers (am, an, ao); it declares none of them.
namespace x2a0e6201bcc55f9d { }
