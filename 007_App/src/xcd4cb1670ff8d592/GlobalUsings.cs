// The progress service (TraceHost) is used without importing its namespace.
global using xcd4cb1670ff8d592;
