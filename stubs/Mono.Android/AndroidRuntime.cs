// Stand-in for the Android.Runtime members of Mono.Android that the Qualtrics binding calls: the
// Register attribute, handle ownership, JNIEnv over the stand-in Java VM, and the peer members.
using System;
using System.Collections.Generic;
using System.Linq;
using Java.Interop;

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name) => Name = name;

        public RegisterAttribute(string name, string signature, string connector)
        {
            Name = name;
            Signature = signature;
            Connector = connector;
        }

        public string Name { get; }

        public string Signature { get; }

        public string Connector { get; }

        public bool DoNotGenerateAcw { get; set; }
    }

    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
        TransferGlobalRef = 2,
    }

    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }

    public class XAPeerMembers : JniPeerMembers
    {
        public XAPeerMembers(string jniPeerTypeName, Type managedPeerType) : base(jniPeerTypeName, managedPeerType)
        {
        }
    }

    public static class JNINativeWrapper
    {
        /// <summary>The handler as given: the stand-in VM calls it directly, so there is no native frame to wrap.</summary>
        public static Delegate CreateDelegate(Delegate dlg) => dlg;
    }

    public struct JValue
    {
        internal IntPtr Reference;

        public JValue(IntPtr value) => Reference = value;
    }

    public static class JNIEnv
    {
        private static readonly List<string> _methodIds = new List<string>();

        public static IntPtr NewString(string text) => text == null ? IntPtr.Zero : JavaVM.NewHandle(new JavaObject("java/lang/String", text));

        public static string GetString(IntPtr value, JniHandleOwnership transfer)
        {
            var text = (string)JavaVM.Get(value)?.Value;
            if (transfer != JniHandleOwnership.DoNotTransfer)
            {
                JavaVM.Delete(value);
            }
            return text;
        }

        public static void DeleteLocalRef(IntPtr handle) => JavaVM.Delete(handle);

        public static void DeleteGlobalRef(IntPtr handle) => JavaVM.Delete(handle);

        public static IntPtr NewGlobalRef(IntPtr handle) => JavaVM.NewHandle(JavaVM.Get(handle));

        public static IntPtr ToLocalJniHandle(IJavaObject value) => value == null ? IntPtr.Zero : JavaVM.NewHandle(JavaVM.Get(value.Handle));

        public static IntPtr GetObjectClass(IntPtr handle) => JavaVM.NewHandle(new JavaObject("java/lang/Class", JavaVM.Get(handle).ClassName));

        public static string GetClassNameFromInstance(IntPtr handle) => JavaVM.Get(handle).ClassName.Replace('/', '.');

        public static bool IsInstanceOf(IntPtr handle, IntPtr classHandle) => JavaVM.IsInstanceOf(JavaVM.Get(handle), (string)JavaVM.Get(classHandle).Value);

        /// <summary>
        /// The class handle is ignored here, and each call adds a new entry whose 1-based position
        /// is the id, so asking twice for one method gives two ids (1, then 2). In JNI, by
        /// contrast, a method's id depends on its class and stays the same.
        /// </summary>
        public static IntPtr GetMethodID(IntPtr classHandle, string name, string signature)
        {
            lock (_methodIds)
            {
                _methodIds.Add(name + "." + signature);
                return new IntPtr(_methodIds.Count);
            }
        }

        public static unsafe void CallVoidMethod(IntPtr handle, IntPtr methodId, JValue* parameters)
        {
            string id;
            lock (_methodIds)
            {
                id = _methodIds[methodId.ToInt32() - 1];
            }
            var count = JavaVM.Parameters(id.Substring(id.IndexOf('.') + 1)).Length;
            var args = stackalloc JniArgumentValue[Math.Max(count, 1)];
            for (var i = 0; i < count; i++)
            {
                args[i] = new JniArgumentValue(parameters[i].Reference);
            }
            JavaVM.Invoke(handle, id, args);
        }

        /// <summary>
        /// In this stub the signature is unused and FinishCreateInstance does nothing, so no Java
        /// constructor runs. In Mono.Android, FinishCreateInstance calls the constructor on the
        /// object that StartCreateInstance allocated.
        /// </summary>
        public static IntPtr StartCreateInstance(string jniClassName, string signature) => JavaVM.NewHandle(new JavaObject(jniClassName));

        public static unsafe void FinishCreateInstance(IntPtr handle, string signature)
        {
        }

        /// <summary>A Java array as a managed array of the element type.</summary>
        public static Array GetArray(IntPtr arrayHandle, JniHandleOwnership transfer, Type elementType)
        {
            var elements = (JavaObject[])JavaVM.Get(arrayHandle).Value;
            var array = Array.CreateInstance(elementType, elements.Length);
            for (var i = 0; i < elements.Length; i++)
            {
                array.SetValue(Java.Lang.Object.GetObject(JavaVM.NewHandle(elements[i]), JniHandleOwnership.TransferLocalRef, elementType), i);
            }
            if (transfer != JniHandleOwnership.DoNotTransfer)
            {
                JavaVM.Delete(arrayHandle);
            }
            return array;
        }
    }
}
