/*
 * Extension methods that add value holders to an entity's Origin collection. A holder is either
 * passed in as it is or built from a holder type and a value. Both methods log an error and add
 * nothing when the entity is null.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.Structure;
using System.Reflection;
using Resources;
using Diagnostics;
using System.Runtime.CompilerServices;
using App.Contracts3;

namespace App.Creation
{
    public static class ComponentExtensions
    {
        public static void AttachComponent<A>(this IEntity a, Type b, A c)
        {
            if (a == null)
            {
                Logger.LogError(StringTable.Text161());
                return;
            }

            // The holder type has to implement IValueHolder, because a new instance of it is cast
            // to that interface further down.
            if (!typeof(IValueHolder).IsAssignableFrom(b))
            {
                Logger.LogError(StringTable.Text162() + b.Name + StringTable.Text163() + typeof(IValueHolder).Name + StringTable.Text164());
                return;
            }
            if (c != null)
            {
                { 
                    // Only an exact runtime type match counts; a subclass of b still gets wrapped.
                    if (c.GetType() == b)
                    { 
                        a.Origin.Add(c as Attribute2);
                        return;
                    }
                }
            }

            // Needs a public parameterless constructor on b.
            IValueHolder oTag  = (IValueHolder)Activator.CreateInstance(b);
            oTag.Value         = c;
            a.Origin.Add(oTag);
        }

        public static void AddComponent(this IEntity a, IValueHolder b)
        {
            if (a == null)
            {
                Logger.LogError(StringTable.Text161());
                return;
            }
            a.Origin.Add(b);
        }
    }
}
