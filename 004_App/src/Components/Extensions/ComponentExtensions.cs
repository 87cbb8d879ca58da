/*
 * Adds components to a host's attached list, either an existing object or a new instance made from
 * a type and given data; a null host or a non-IComponent type is only logged.
 */
using System;
using App.Resources;
using x0656fa0a0eba7c1b;
using ModelBases;

namespace Components.Extensions
{
    public static class ComponentExtensions
    {
        public static void Attach<TData>(this ComponentHost host, System.Type componentType, TData data)
        {
            if (host == null)
            {
                Logger.LogError(StringResources.bd());
            }
            else if (!(typeof(IComponent)).IsAssignableFrom(componentType))
            {
                Logger.LogError(StringResources.bE() + componentType.Name + StringResources.be() + typeof(IComponent).Name + StringResources.bF());
            }
            else if (data != null && data.GetType() == componentType)
            {
                // Data whose runtime type is exactly the component type is added itself, not
                // wrapped; a subclass instance falls to the else branch.
                host.AttachedComponents.Add(data as IDescribed);
            }
            else
            {
                // Requires a public parameterless constructor, or CreateInstance throws.
                IComponent component = (IComponent)Activator.CreateInstance(componentType);
                component.Data = data;
                host.AttachedComponents.Add(component);
            }
        }

        public static void Attach(this ComponentHost host, IComponent component)
        {
            if (host == null)
            {
                Logger.LogError(StringResources.bd());
            } else host.AttachedComponents.Add(component);
        }
    }
}
