// Part of the plain stand-in for the Unity game engine: the Android bridge, reaching the C# stand-in class whose full name is the Java class name.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaClass
    {
        private static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        private readonly Type type;

        public AndroidJavaClass(string className)
        {
            type = FindType(className);
        }

        /// <summary>
        /// A public static field or property.
        /// </summary>
        public T GetStatic<T>(string fieldName)
        {
            FieldInfo field = type.GetField(fieldName, BindingFlags.Public | BindingFlags.Static);
            if (field != null)
                return (T)field.GetValue(null);
            return (T)type.GetProperty(fieldName, BindingFlags.Public | BindingFlags.Static).GetValue(null);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            type.GetMethod(methodName, BindingFlags.Public | BindingFlags.Static).Invoke(null, args);
        }

        /// <summary>
        /// The type with that full name in the loaded assemblies, else in the assemblies they
        /// reference.
        /// </summary>
        internal static Type FindType(string className)
        {
            Type found;
            if (types.TryGetValue(className, out found))
                return found;
            Assembly[] loaded = AppDomain.CurrentDomain.GetAssemblies();
            foreach (Assembly assembly in loaded)
            {
                found = assembly.GetType(className);
                if (found != null)
                    break;
            }
            if (found == null)
            {
                foreach (Assembly assembly in loaded)
                {
                    foreach (AssemblyName name in assembly.GetReferencedAssemblies())
                    {
                        found = Assembly.Load(name).GetType(className);
                        if (found != null)
                            break;
                    }
                    if (found != null)
                        break;
                }
            }
            types[className] = found;
            return found;
        }
    }

    public class AndroidJavaObject
    {
        private readonly object instance;

        public AndroidJavaObject(string className, params object[] args)
        {
            instance = Activator.CreateInstance(AndroidJavaClass.FindType(className), args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return (T)instance.GetType().GetMethod(methodName).Invoke(instance, args);
        }
    }
}
