// Stand-in for the Java VM behind Mono.Android: a table of handles to Java objects and strings, and
// Java classes whose constructors, methods and fields are found by JNI name and signature. A Java
// object whose peer is a managed object (a callback the app implements) has its calls dispatched to
// the managed method named by the interface's [Register] connector, as a generated ACW would do.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Runtime;

namespace Java.Interop
{
    /// <summary>A Java object: its class, a value for strings and arrays, its fields and its managed peer.</summary>
    public class JavaObject
    {
        public JavaObject(string className, object value = null)
        {
            ClassName = className;
            Value = value;
        }

        public string ClassName { get; }

        public object Value { get; set; }

        public Dictionary<string, JavaObject> Fields { get; } = new Dictionary<string, JavaObject>();

        public IJavaPeerable Peer { get; set; }
    }

    /// <summary>A Java class: its super class, constructors, methods and fields by "name.signature".</summary>
    public class JavaClass
    {
        public string Name { get; set; }

        public string Super { get; set; } = "java/lang/Object";

        public Dictionary<string, Func<JavaObject, object[], object>> Methods { get; } = new Dictionary<string, Func<JavaObject, object[], object>>();

        public Dictionary<string, Func<object[], object>> StaticMethods { get; } = new Dictionary<string, Func<object[], object>>();

        public Dictionary<string, JavaObject> StaticFields { get; } = new Dictionary<string, JavaObject>();
    }

    public static class JavaVM
    {
        private static readonly object _lock = new object();
        private static readonly Dictionary<IntPtr, JavaObject> _handles = new Dictionary<IntPtr, JavaObject>();
        private static readonly Dictionary<string, JavaClass> _classes = new Dictionary<string, JavaClass>();
        private static long _next;

        public static JavaClass DefineClass(string name, string super = "java/lang/Object")
        {
            lock (_lock)
            {
                return _classes[name] = new JavaClass { Name = name, Super = super };
            }
        }

        public static IntPtr NewHandle(JavaObject obj)
        {
            if (obj == null)
            {
                return IntPtr.Zero;
            }
            lock (_lock)
            {
                var handle = new IntPtr(++_next);
                _handles[handle] = obj;
                return handle;
            }
        }

        public static JavaObject Get(IntPtr handle)
        {
            lock (_lock)
            {
                if (handle == IntPtr.Zero)
                {
                    return null;
                }
                return _handles.TryGetValue(handle, out var obj) ? obj : throw new InvalidOperationException($"JNI ERROR: invalid reference 0x{handle.ToInt64():x}");
            }
        }

        public static void Delete(IntPtr handle)
        {
            lock (_lock)
            {
                _handles.Remove(handle);
            }
        }

        /// <summary>The class of the name, or the class of a managed peer that has no Java class of its own.</summary>
        public static JavaClass Class(string name)
        {
            lock (_lock)
            {
                return _classes.TryGetValue(name, out var c) ? c : null;
            }
        }

        public static bool IsInstanceOf(JavaObject obj, string className)
        {
            for (var c = obj?.ClassName; c != null; c = Class(c)?.Super)
            {
                if (c == className)
                {
                    return true;
                }
            }
            return obj?.Peer != null && obj.Peer.GetType().GetInterfaces().Concat(new[] { obj.Peer.GetType() })
                .Any(t => t.GetCustomAttribute<RegisterAttribute>()?.Name == className);
        }

        /// <summary>The parameter kinds of a JNI signature: 'L' for references (objects, strings, arrays), else the primitive letter.</summary>
        public static char[] Parameters(string signature)
        {
            var kinds = new List<char>();
            for (var i = signature.IndexOf('(') + 1; signature[i] != ')'; i++)
            {
                var start = i;
                while (signature[i] == '[') i++;
                if (signature[i] == 'L') i = signature.IndexOf(';', i);
                kinds.Add(i > start || signature[i] == 'L' ? 'L' : signature[i]);
            }
            return kinds.ToArray();
        }

        /// <summary>Calls an instance method by "name.signature" on the object, or on its managed peer.</summary>
        public static unsafe object Invoke(IntPtr self, string id, JniArgumentValue* args)
        {
            var target = Get(self);
            var signature = id.Substring(id.IndexOf('.') + 1);
            for (var c = Class(target.ClassName); c != null; c = Class(c.Super))
            {
                if (c.Methods.TryGetValue(id, out var method))
                {
                    return method(target, Arguments(signature, args));
                }
            }
            if (target.Peer != null)
            {
                return InvokeManaged(target.Peer, self, id.Substring(0, id.IndexOf('.')), signature, args);
            }
            throw new MissingMethodException($"{target.ClassName}.{id}");
        }

        /// <summary>Calls a method of a Java object from the Java side, with objects as its arguments.</summary>
        public static unsafe object Call(JavaObject target, string id, params JavaObject[] args)
        {
            var values = stackalloc JniArgumentValue[Math.Max(args.Length, 1)];
            for (var i = 0; i < args.Length; i++)
            {
                values[i] = new JniArgumentValue(NewHandle(args[i]));
            }
            var self = NewHandle(target);
            try
            {
                return Invoke(self, id, values);
            }
            finally
            {
                Delete(self);
                for (var i = 0; i < args.Length; i++)
                {
                    Delete(values[i].Reference);
                }
            }
        }

        public static unsafe object InvokeStatic(string className, string id, JniArgumentValue* args)
        {
            var c = Class(className) ?? throw new TypeLoadException(className);
            return c.StaticMethods.TryGetValue(id, out var method)
                ? method(Arguments(id.Substring(id.IndexOf('.') + 1), args))
                : throw new MissingMethodException($"{className}.{id}");
        }

        private static unsafe object[] Arguments(string signature, JniArgumentValue* args)
        {
            var kinds = Parameters(signature);
            var values = new object[kinds.Length];
            for (var i = 0; i < kinds.Length; i++)
            {
                values[i] = kinds[i] == 'L' ? (object)Get(args[i].Reference) : kinds[i] == 'Z' ? (object)(args[i].Int != 0) : args[i].Int;
            }
            return values;
        }

        /// <summary>A Java call on a managed peer goes to the handler its interface's [Register] connector names.</summary>
        private static unsafe object InvokeManaged(IJavaPeerable peer, IntPtr self, string name, string signature, JniArgumentValue* args)
        {
            foreach (var method in peer.GetType().GetInterfaces().SelectMany(t => t.GetMethods()))
            {
                var register = method.GetCustomAttribute<RegisterAttribute>();
                if (register?.Name != name || register.Signature != signature)
                {
                    continue;
                }
                var connector = register.Connector.Split(':');
                var invoker = Type.GetType(connector[1].Trim().Replace('/', '+'), true);
                var handler = (Delegate)invoker.GetMethod(connector[0], BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).Invoke(null, null);
                var kinds = Parameters(signature);
                var values = new object[kinds.Length + 2];
                values[0] = IntPtr.Zero;
                values[1] = self;
                for (var i = 0; i < kinds.Length; i++)
                {
                    values[i + 2] = kinds[i] == 'L' ? (object)args[i].Reference : args[i].Int;
                }
                return handler.DynamicInvoke(values);
            }
            throw new MissingMethodException($"{peer.GetType().FullName}.{name}{signature}");
        }
    }
}
