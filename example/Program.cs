/*
 * Calls one method of the IVelroLor facade from the command line and prints what it returns. Main
 * picks the method by name and argument count. Convert turns each argument's text into the
 * parameter's type. After the call, Show prints the return value and each ref or out value, and
 * Describe prints an object as its property values.
 */
using System;
using System.Linq;
using System.Reflection;
using BririMex;

namespace Example
{
    /// <summary>
    /// The host's part: creates the facade and, through its interface, calls the method named on
    /// the command line with the arguments that follow (text converted to each parameter's type),
    /// then prints the return value and every ref/out value.
    /// </summary>
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            // Exit code 2 marks a usage or look-up error and 0 marks a finished call.
            if (args.Length == 0)
            {
                Console.WriteLine("usage: Example.exe METHOD [ARG ...]");
                return 2;
            }
            IVelroLor facade = new VelroLor();
            // Takes the first method in reflection order whose argument count fits: a method with
            // three parameters, one of them optional, matches two or three arguments.
            MethodInfo method = typeof(IVelroLor).GetMethods()
                .FirstOrDefault(m => m.Name == args[0] && m.GetParameters().Count(p => !p.IsOptional) <= args.Length - 1 && m.GetParameters().Length >= args.Length - 1);
            if (method == null)
            {
                Console.WriteLine("no method " + args[0] + " taking " + (args.Length - 1) + " arguments");
                return 2;
            }
            ParameterInfo[] parameters = method.GetParameters();
            object[] values = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
            {
                // A ref or out parameter's type is T&, so its element type T is the one to convert
                // to.
                Type type = parameters[i].ParameterType.IsByRef ? parameters[i].ParameterType.GetElementType() : parameters[i].ParameterType;
                // Missing trailing arguments take the parameter's default if it is optional.
                // Otherwise they take the type's zero value, a new instance, or "" for string,
                // which has no parameterless constructor.
                if (i + 1 < args.Length)
                    values[i] = Convert(args[i + 1], type);
                else if (parameters[i].IsOptional)
                    values[i] = parameters[i].DefaultValue;
                else
                    values[i] = type.IsValueType ? Activator.CreateInstance(type) : (type == typeof(string) ? "" : Activator.CreateInstance(type));
            }
            // Invoke writes the ref and out results back into values, which the loop below prints.
            object result = method.Invoke(facade, values);
            if (method.ReturnType != typeof(void))
                Console.WriteLine("return: " + Show(result));
            for (int i = 0; i < parameters.Length; i++)
                if (parameters[i].ParameterType.IsByRef)
                    Console.WriteLine(parameters[i].Name + ": " + Show(values[i]));
            return 0;
        }

        /// <summary>
        /// "a,b" becomes { "a", "b" } for a string array. Dates are parsed in the current culture
        /// and other value types in the invariant culture, so "1.5" reads as 1.5.
        /// </summary>
        static object Convert(string text, Type type)
        {
            if (type == typeof(string)) return text;
            if (type == typeof(string[])) return text.Split(',');
            if (type == typeof(DateTime)) return DateTime.Parse(text);
            if (type.IsValueType) return System.Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
            // "Name=A,Size=3;Name=B" builds two elements. The text after the first '=' is always
            // set as a string. An empty text leaves the collection empty.
            object value = Activator.CreateInstance(type);
            MethodInfo add = type.GetMethod("Add");
            // A collection is written as items split by ';', each as Property=Value pairs split by ','
            if (add != null && text.Length > 0)
                foreach (string item in text.Split(';'))
                {
                    // The element type comes from Add's first parameter.
                    object element = Activator.CreateInstance(add.GetParameters()[0].ParameterType);
                    foreach (string pair in item.Split(','))
                        element.GetType().GetProperty(pair.Split('=')[0]).SetValue(element, pair.Substring(pair.IndexOf('=') + 1));
                    add.Invoke(value, new[] { element });
                }
            return value;
        }

        /// <summary>
        /// null prints as "(null)" and a string array is joined with " | ". A type whose
        /// GetEnumerator() returns an ArrayList prints its count and then one line per item.
        /// </summary>
        static string Show(object value)
        {
            if (value == null) return "(null)";
            if (value is string[] texts) return string.Join(" | ", texts);
            if (value is string || value.GetType().IsValueType) return value.ToString();
            MethodInfo items = value.GetType().GetMethod("GetEnumerator", Type.EmptyTypes);
            if (items != null && items.ReturnType == typeof(System.Collections.ArrayList))
            {
                System.Collections.ArrayList list = (System.Collections.ArrayList)items.Invoke(value, null);
                return "(" + list.Count + " items)" + string.Concat(list.Cast<object>().Select(o => "\n  " + Describe(o)));
            }
            return Describe(value);
        }

        static string Describe(object item)
        {
            // Gives "Name=value" for each public property, joined by ", ", in reflection order.
            return string.Join(", ", item.GetType().GetProperties().Select(p => p.Name + "=" + p.GetValue(item)));
        }
    }
}
