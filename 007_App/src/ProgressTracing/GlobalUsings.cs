// The progress service (TraceHost) is used without importing its namespace.
global using ProgressTracing;
