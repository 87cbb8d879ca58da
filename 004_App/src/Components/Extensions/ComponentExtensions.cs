using System;
using App.Resources;
using x0656fa0a0eba7c1b;
using x6a2cd1f8a574f009;

namespace Components.Extensions
{
    public static class ComponentExtensions
    {
        public static void Attach<TData>(this ComponentHost host, System.Type componentType, TData data)
        {
            // A null host is logged and nothing is attached.
            if (host == null)
            {
                Logger.x12fda70f04f7dce3(StringResources.bd());
            }
            else if (!(typeof(IComponent)).IsAssignableFrom(componentType))
            {
                Logger.x12fda70f04f7dce3(StringResources.bE() + componentType.Name + StringResources.be() + typeof(IComponent).Name + StringResources.bF());
            }
            else if (data != null && data.GetType() == componentType)
            {
                // When data is itself an instance of exactly componentType, it is attached
                // directly; a subclass instance fails this exact-type check and falls through to
                // creation.
                host.cST.Add(data as IDescribed);
            }
            else
            {
                // Creation needs a public parameterless constructor on componentType; the cast
                // cannot fail after the IsAssignableFrom check.
                IComponent component = (IComponent)Activator.CreateInstance(componentType);
                component.cyX = data;
                host.cST.Add(component);
            }
        }

        public static void Attach(this ComponentHost host, IComponent component)
        {
            if (host == null)
            {
                Logger.x12fda70f04f7dce3(StringResources.bd());
            } else host.cST.Add(component);
        }
    }
}
