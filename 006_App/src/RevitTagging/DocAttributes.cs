// The documentation attributes that TagExtensions2.ContextPreview.cs (ParamDoc, ReturnDoc) and .ProvisionalPreview.cs (In, Out)
// put on the Preview* helpers. Each keeps a name and its description.
using System;

namespace Documentation
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class ParamDocAttribute : Attribute
    {
        public string Name { get; }
        public string Description { get; }
        public ParamDocAttribute(string name, string description) { Name = name; Description = description; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class ReturnDocAttribute : Attribute
    {
        public string Name { get; }
        public string Description { get; }
        public ReturnDocAttribute(string name, string description) { Name = name; Description = description; }
    }
}

namespace DocAnnotations
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class InAttribute : Attribute
    {
        public string Name { get; }
        public string Description { get; }
        public InAttribute(string name, string description) { Name = name; Description = description; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class OutAttribute : Attribute
    {
        public string Name { get; }
        public string Description { get; }
        public OutAttribute(string name, string description) { Name = name; Description = description; }
    }
}
