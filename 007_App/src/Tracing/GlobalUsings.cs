// The progress service is used without importing its namespace.
global using Tracing;
