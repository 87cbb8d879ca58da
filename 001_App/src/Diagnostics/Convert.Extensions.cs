/*
 * Turns reflected methods, constructors and property getters into compiled delegates, and renders
 * members, types, enum values and records as readable text. Every compiled invoker has one shape,
 * Func<object[], object>, so callers run static methods, instance methods and constructors the
 * same way: instance calls take the target in slot 0, and void calls return true. The text half
 * runs through ConvertToString, which handles enums and TimestampedRecord itself and lets dynamic
 * binding pick among the ToDisplayString overloads for everything else. Labels, separators and
 * formats come from StringTable, and namespace prefixes come from Cloner.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using App.Attachments;
using App.Attributes;
using Model.Sides;
using Resources;


namespace Diagnostics
{
    public static class MemberExtensions
    {

        #region Extract Lambda from Delegate Methods
        /// <summary>
        /// Dispatches on the runtime kind of MethodBase. A null argument, or any other subclass,
        /// matches neither test and yields null.
        /// </summary>
        public static Func<object[], object> CompileInvoker(this MethodBase e)
        {
            if (e is MethodInfo)
                return CompileMethodInvoker((MethodInfo)e);

            if (e is ConstructorInfo)
                return CompileConstructorInvoker((ConstructorInfo)e);
            
            return null;
        }

        /// <summary>
        /// Builds an expression tree that unpacks the object[] argument array into typed arguments
        /// and compiles it once, so later calls skip reflection. Example: for an instance method
        /// M(int a, string b), calling invoker(new object[] { target, 3, "x" }) runs target.M(3,
        /// "x").
        /// </summary>
        public static Func<object[], object> CompileMethodInvoker(this MethodInfo e)
        {
            if (e == null)
            {
                Logger.Write(StringTable.Text232());
                return null;
            }

            var paramsExp = Expression.Parameter(typeof(object[]), StringTable.Text233());

            // Each argument is read by index and converted to its declared type. By-ref parameter
            // types are replaced by their element type, because Expression.Convert needs a
            // concrete target type. A wrongly typed element or a short array makes the compiled
            // call throw when it is invoked.
            var paramsLst = e.GetParameters()
                .Select((p, i) => Expression.Convert(
                        Expression.ArrayIndex(paramsExp, Expression.Constant(i)), GetTypeIfRefType(p.ParameterType)))
                .ToArray();

            // Static methods take the whole array as their arguments. Instance methods get an
            // extra object parameter, which is cast to the declaring type.
            if (e.IsStatic)
            {
                var callExp = Expression.Call(e, paramsLst);

                // Void calls are compiled as actions and wrapped so they still return a value.
                // Non-void results are boxed to object.
                if (e.ReturnType == typeof(void))
                    return Expression.Lambda<Action<object[]>>(
                        Expression.Convert(callExp, typeof(void)), paramsExp).Compile().ToInstanceActionFunc();
                else
                    return Expression.Lambda<Func<object[], object>>(
                        Expression.Convert(callExp, typeof(object)), paramsExp).Compile();
            }
            else
            {
                var instExp = Expression.Parameter(typeof(object), StringTable.Text234());

                var instConExp = Expression.Convert(instExp, e.DeclaringType);

                var callExp = Expression.Call(instConExp, e, paramsLst);

                if (e.ReturnType == typeof(void))
                    return Expression.Lambda<Action<object, object[]>>(
                        Expression.Convert(callExp, typeof(void)), instExp, paramsExp).Compile().ToInstanceActionFunc();
                else
                    return Expression.Lambda<Func<object, object[], object>>(
                        Expression.Convert(callExp, typeof(object)), instExp, paramsExp).Compile().ToInstanceFunc();
            }
        }

        public static Func<object[], object> CompileConstructorInvoker(this ConstructorInfo e)
        {
            if (e == null)
            {
                Logger.Write(StringTable.Text235());
                return null;
            }

            var paramsExp = Expression.Parameter(typeof(object[]), StringTable.Text233());

            var paramsLst = e.GetParameters()
                .Select((p, i) => Expression.Convert(
                        Expression.ArrayIndex(paramsExp, Expression.Constant(i)), p.ParameterType))
                .ToArray();

            var callExp = Expression.New(e, paramsLst);

            return Expression.Lambda<Func<object[], object>>(
                Expression.Convert(callExp, typeof(object)), paramsExp).Compile();
        }

        /// <summary>
        /// Adapts a void invoker to the common signature by returning boxed true after the call.
        /// </summary>
        public static Func<object[], object> ToInstanceActionFunc(this Action<object[]> e)
        {
            return (p) => { e(p); return true; };
        }

        /// <summary>
        /// Splits the incoming array: element 0 is the instance, and the rest, copied into a new
        /// array, are the method arguments. For { target, 1, 2 } this calls e(target, { 1, 2 }).
        /// </summary>
        public static Func<object[], object> ToInstanceFunc(this Func<object, object[], object> e)
        {
            return (p) => e(p[0], p.Skip(1).ToArray());
        }

        /// <summary>
        /// Uses the same split as ToInstanceFunc, but for void instance methods, and returns true
        /// after the call.
        /// </summary>
        public static Func<object[], object> ToInstanceActionFunc(this Action<object, object[]> e)
        {
            return (p) => { e(p[0], p.Skip(1).ToArray()); return true; };
        }


        /// <summary>
        /// Finds a non-public static generic method definition that has one parameter and whose
        /// name comes from the string table. It closes that method over the declaring type and the
        /// property type, then invokes it to get the getter. Single throws if no method, or more
        /// than one, matches. Null input returns null.
        /// </summary>
        public static Func<object, object> GetPropertyGetter(this PropertyInfo e)
        {
            if (e == null) return null;

            var mi = typeof(MemberExtensions)
                .GetMethods(BindingFlags.Static | BindingFlags.NonPublic)
                .Single(p => p.Name == StringTable.GenericGetterMethodName() && p.IsGenericMethodDefinition && p.GetParameters().Count() == 1);

            var mig = mi.MakeGenericMethod(e.DeclaringType, e.PropertyType);

            return (Func<object, object>)mig.Invoke(null, new object[] { e });
        }
        /// <summary>
        /// Binds the property's public get accessor to a strongly typed delegate, so reads avoid
        /// MethodInfo.Invoke. The returned lambda casts its object argument to TInstance, which
        /// throws for an instance of the wrong type.
        /// </summary>
        private static Func<object, object> xa4cfd18ca04cf4bd<TInstance, TValue>(PropertyInfo e)
        {
            var dlg = (Func<TInstance, TValue>)Delegate.CreateDelegate(typeof(Func<TInstance, TValue>), e.GetGetMethod());
            return p => dlg((TInstance)p);
        }

        /// <summary>
        /// Unwraps by-ref types, such as those of ref and out parameters, to their element type.
        /// All other types pass through unchanged.
        /// </summary>
        private static Type GetTypeIfRefType(this Type e)
        {
            if (e.IsByRef) e = e.GetElementType();

            return e;
        }
        #endregion

        #region To String Methods

        /// <summary>
        /// Enums are handled first because dynamic binding would otherwise send them to the private
        /// object overload, which prints only the type name.
        /// </summary>
        public static string ConvertToString(this object e, bool v = false)
        {
            if (e == null) return "null";

            if (e is Enum) return ToEnumDisplayName((Enum)e, v);

            if (e is TimestampedRecord) return ToDebugString((TimestampedRecord)e, v);

            // Casting to dynamic moves overload resolution to run time. A MethodInfo or
            // ConstructorInfo reaches the MethodBase overload, a Type reaches the Type overload,
            // any other MemberInfo reaches the MemberInfo overload, and everything else falls to
            // the private object overload.
            dynamic f = e;

            return ToDisplayString(f, v);
        }

        /// <summary>
        /// Methods get fixed separators and limits (5 parameters, 40 characters, hidden parameters
        /// in brackets). Types are shown without unwrapping single generic arguments. Other members
        /// fall back to ToString.
        /// </summary>
        public static string ToDisplayString(this MemberInfo e, bool v = false)
        {
            if (e == null) return StringTable.Text236();

            if (e is MethodBase)
                return (e as MethodBase).ToDisplayString(v,
                    StringTable.Text237(), StringTable.Text238(), StringTable.Text239(),
                    true, true, 5, 40, false, true,
                    StringTable.Text240(), StringTable.Text241());

            if (e is Type)
                return (e as Type).ToDisplayString(v, false,
                    StringTable.Text242(), StringTable.Text238(), StringTable.Text243());

            return e.ToString();
        }

        /// <summary>
        /// Builds the name, the opening break, a trimmed parameter list and the closing break, with
        /// an optional namespace prefix. Constructors take the display name of their declaring
        /// type.
        /// </summary>
        public static string ToDisplayString(this MethodBase e, bool v = false,

            string break1 = "(", string break2 = ", ", string break3 = ")",
            bool showName = true, bool showTypes = true,
            int maxNumberOfParameters = 5, int maxNumberOfCharacters = 40,
            bool schortenTypes = false, bool showDefinitions = true,
            string definitionsOpenBracket = "{", string definitionsCloseBracket = "}")
        {
            if (e == null) return StringTable.Text236();

            string name =
                (e is ConstructorInfo) ?
                e.DeclaringType.ToDisplayString(false, true,
                    StringTable.Text242(), StringTable.Text238(), StringTable.Text243()) :
                e.Name;

            // For extension methods, when showName is set, the first character of the name is
            // dropped.
            if (showName && Cloner.IsExtensionMethod(e))
                name = name.Substring(1);

            string str = name + break1;

            try
            {
                ParameterInfo[] parameters = e.GetParameters();

                // Cloner returns definitions keyed by parameter name. Only SideKind.Hide changes
                // the output here.
                Dictionary<string, SideKind> defs = Cloner.GetArgumentDefinitions(e);

                string sParameters = StringTable.Text010();

                if (parameters.Length > 0)
                    for (int i = 0; i < parameters.Count(); i++)
                    {
                        string sParameter =
                            showTypes ?
                            parameters[i].ParameterType.ToDisplayString(schortenTypes, false,
                                StringTable.Text242(), StringTable.Text238(), StringTable.Text243()) + StringTable.Text001() + parameters[i].Name :
                            parameters[i].ParameterType.ToDisplayString(schortenTypes, false,
                                StringTable.Text242(), StringTable.Text238(), StringTable.Text243());

                        // A hidden parameter is wrapped in the definition brackets, or replaced by
                        // the string-table value when showDefinitions is false. The replacement is
                        // still joined with break2.
                        if (defs.ContainsKey(parameters[i].Name) &&
                            defs[parameters[i].Name] == SideKind.Hide)
                        {
                            if (showDefinitions)
                                sParameter = definitionsOpenBracket + sParameter + definitionsCloseBracket;
                            else
                                sParameter = StringTable.Text010();
                        }

                        // The first parameter is always added. A later one ends the list once its
                        // index passes maxNumberOfParameters, or once the text would exceed
                        // maxNumberOfCharacters (measured without the separator). Example with the
                        // defaults and eight short parameters: indexes 0 to 5 are added, at index
                        // 6 the check 6 > 5 holds, and the count 8 - 6 = 2 is formatted into the
                        // suffix.
                        if (i == 0)
                        {
                            sParameters = sParameter;
                        }
                        else if (i > maxNumberOfParameters ||
                            (sParameters + sParameter).Length > maxNumberOfCharacters)
                        {
                            sParameters += string.Format(StringTable.Text244(), parameters.Length - i);
                            break;
                        }
                        else
                            sParameters = sParameters + break2 + sParameter;
                    }

                str = str + sParameters;
            }
            catch (Exception exception)
            {
                // If reading the parameters or definitions fails, the error is logged with the
                // method name. A marker then replaces the list, so a string with its closing break
                // is still returned.
                Logger.WriteError(
                    StringTable.Text245() + name +
                    StringTable.Text246() + exception.ToString());

                str = str + StringTable.Text247();
            }

            str = str + break3;

            // Verbose mode prefixes the namespace from Cloner, joined by the string-table
            // separator.
            if (v)
            {
                string n = Cloner.GetNamespace(e, true, false);
                str = n + StringTable.Text166() + str;
            }

            return str;
        }

        /// <summary>
        /// Non-generic types print their short Name. Generic types print the name without the
        /// backtick arity, followed by the display names of their type arguments, built
        /// recursively. With the default brackets, Dictionary`2 over string and int becomes
        /// Dictionary&lt;String, Int32&gt;.
        /// </summary>
        public static string ToDisplayString(this Type e, bool v = false, bool includeGenericArguments = false,

            string gentypeOpenBracket = "<", string gentypeMidBracket = ", ", string gentypeCloseBracket = ">")
        {
            if (e == null) return StringTable.Text236();

            var interfaces = e.GetInterfaces().Select(p => p.ToString());

            if (!e.IsGenericType)
            {
                if (v) return Cloner.GetNamespace(e) + StringTable.Text166() + e.Name;

                return e.Name;
            }
            else
            {
                Type[] types = e.GetGenericArguments();

                // When includeGenericArguments is set, a generic type with exactly one argument,
                // outside namespaces starting with the string-table prefix, is shown as that
                // argument alone. A single-argument wrapper thus collapses to the name of the type
                // it wraps.
                if (includeGenericArguments &&
                    types.Count() == 1 &&
                    e.Namespace != null &&
                    !e.Namespace.StartsWith(StringTable.Text248()))
                    return types[0].ToDisplayString
                        (v, includeGenericArguments,
                        gentypeOpenBracket, gentypeMidBracket, gentypeCloseBracket);

                // IndexOf returns -1 when the name has no backtick, as for a non-generic type
                // nested inside a generic type. The full name is then kept.
                int tick = e.Name.IndexOf('`');

                string str = (tick < 0 ? e.Name : e.Name.Substring(0, tick)) +
                    gentypeOpenBracket +
                    types.Select(p => p.ToDisplayString
                        (v, includeGenericArguments,
                        gentypeOpenBracket, gentypeMidBracket, gentypeCloseBracket)).
                        Aggregate((a, b) => a + gentypeMidBracket + b) + gentypeCloseBracket;

                if (v) str = Cloner.GetNamespace(e) + StringTable.Text166() + str;

                return str;
            }
        }

        /// <summary>
        /// Verbose mode joins the namespace, the type name and the member name with the separator.
        /// Otherwise the TagAttribute text is used when the matching field declares one.
        /// </summary>
        public static string ToEnumDisplayName(this Enum e, bool v = false)
        {
            if (e == null) return StringTable.Text236();

            if (v)
            {
                var t = e.GetType();
                return Cloner.GetNamespace(t) + StringTable.Text166() + t.Name + StringTable.Text166() + e.ToString();
            }
            else
            {
                // Flag combinations and undefined values have no field of that name, so GetField
                // returns null and the plain ToString text is used.
                var memInfo = e.GetType().GetField(e.ToString());
                if (memInfo == null) return e.ToString();
                var d = memInfo.GetCustomAttributes(typeof(TagAttribute), false)
                    as TagAttribute[];
                if (d != null && d.Count() > 0) return d.First().Tag;
                return e.ToString();
            }
        }


        /// <summary>
        /// Concatenates labelled fields in order: state, code, Name3 (only when v is set), and the
        /// creation time formatted with a string-table pattern. Each field is followed by the same
        /// terminator. The default for v is true here, but ConvertToString passes its own flag,
        /// which defaults to false.
        /// </summary>
        public static string ToDebugString(this TimestampedRecord e, bool v = true)
        {
            if (e == null) return StringTable.Text236();

            var str = StringTable.Text010();

            str = str + StringTable.Text249() + e.State.ToString() + StringTable.Text065();
            str = str + StringTable.Text250() + e.Code + StringTable.Text065();
            if (v)
                str = str + StringTable.Text251() + e.Name3 + StringTable.Text065();
            str = str + StringTable.Text252() + e.CreatedAtUtc.ToString(StringTable.Text253()) + StringTable.Text065();

            return str;
        }


        /// <summary>
        /// Primitives, strings and DateTime print their value. Every other object prints only the
        /// full name of its runtime type, through Type.ToString, and not its contents.
        /// </summary>
        private static string ToDisplayString(object e, bool v = false)
        {
            var t = e?.GetType();

            if (t == null) return StringTable.Text236();

            if (t.IsPrimitive || t == typeof(string) || t == typeof(DateTime))
                return e.ToString();

            return t.ToString();
        }

        #endregion

    }
}
