// Stand-in for the Java.Interop members the Qualtrics binding calls: argument values, object
// references, peers and the peer members that invoke constructors, methods and fields by JNI name
// and signature on the stand-in Java VM.
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Android.Runtime;

namespace Java.Interop
{
    /// <summary>
    /// Only an object reference and an int share offset zero here, and a boolean travels as an int.
    /// Java.Interop's JniArgumentValue, by contrast, also takes bool, long, float, double and the
    /// other primitives.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct JniArgumentValue
    {
        [FieldOffset(0)] internal IntPtr Reference;
        [FieldOffset(0)] internal int Int;

        public JniArgumentValue(IntPtr value) : this() => Reference = value;

        public JniArgumentValue(int value) : this() => Int = value;
    }

    public struct JniObjectReference
    {
        public JniObjectReference(IntPtr handle) => Handle = handle;

        public IntPtr Handle { get; }
    }

    public interface IJavaPeerable
    {
        JniObjectReference PeerReference { get; }
    }

    public class JniType
    {
        /// <summary>
        /// Any name gets a class object here, whether or not such a class is defined, whereas
        /// Java.Interop's JniType looks the class up and throws when it can't be found.
        /// </summary>
        internal JniType(string name) => PeerReference = new JniObjectReference(JavaVM.NewHandle(new JavaObject("java/lang/Class", name)));

        public JniObjectReference PeerReference { get; }
    }

    public class JniPeerMembers
    {
        private JniType _type;

        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
        {
            JniPeerTypeName = jniPeerTypeName;
            ManagedPeerType = managedPeerType;
            InstanceMethods = new JniInstanceMethods(this);
            StaticMethods = new JniStaticMethods(this);
            InstanceFields = new JniInstanceFields();
            StaticFields = new JniStaticFields(this);
        }

        public string JniPeerTypeName { get; }

        public Type ManagedPeerType { get; }

        public JniType JniPeerType => _type ?? (_type = new JniType(JniPeerTypeName));

        public JniInstanceMethods InstanceMethods { get; }

        public JniStaticMethods StaticMethods { get; }

        public JniInstanceFields InstanceFields { get; }

        public JniStaticFields StaticFields { get; }

        public sealed class JniInstanceMethods
        {
            private readonly JniPeerMembers _members;

            internal JniInstanceMethods(JniPeerMembers members) => _members = members;

            /// <summary>A new Java object of the peer's class (a managed subclass gets a class named after it).</summary>
            public unsafe JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters) =>
                new JniObjectReference(JavaVM.NewHandle(new JavaObject(declaringType == _members.ManagedPeerType
                    ? _members.JniPeerTypeName
                    : declaringType.GetCustomAttribute<RegisterAttribute>(false)?.Name ?? "mono/" + declaringType.FullName.Replace('.', '/'))));

            /// <summary>Runs the Java constructor, where the class has one.</summary>
            public unsafe void FinishCreateInstance(string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters)
            {
                var target = JavaVM.Get(self.PeerReference.Handle);
                for (var c = JavaVM.Class(target.ClassName); c != null; c = JavaVM.Class(c.Super))
                {
                    if (c.Methods.ContainsKey("<init>." + constructorSignature))
                    {
                        JavaVM.Invoke(self.PeerReference.Handle, "<init>." + constructorSignature, parameters);
                        return;
                    }
                }
            }

            public unsafe bool InvokeVirtualBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) =>
                (bool)JavaVM.Invoke(self.PeerReference.Handle, encodedMember, parameters);

            public unsafe void InvokeVirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) =>
                JavaVM.Invoke(self.PeerReference.Handle, encodedMember, parameters);

            public unsafe void InvokeAbstractVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) =>
                JavaVM.Invoke(self.PeerReference.Handle, encodedMember, parameters);

            public unsafe JniObjectReference InvokeVirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) =>
                new JniObjectReference(JavaVM.NewHandle((JavaObject)JavaVM.Invoke(self.PeerReference.Handle, encodedMember, parameters)));
        }

        public sealed class JniStaticMethods
        {
            private readonly JniPeerMembers _members;

            internal JniStaticMethods(JniPeerMembers members) => _members = members;

            public unsafe JniObjectReference InvokeObjectMethod(string encodedMember, JniArgumentValue* parameters) =>
                new JniObjectReference(JavaVM.NewHandle((JavaObject)JavaVM.InvokeStatic(_members.JniPeerTypeName, encodedMember, parameters)));
        }

        public sealed class JniInstanceFields
        {
            /// <summary>
            /// A field the object was never given yields a null reference with handle zero here,
            /// whereas Java.Interop throws when the field can't be found.
            /// </summary>
            public JniObjectReference GetObjectValue(string encodedMember, IJavaPeerable self) =>
                new JniObjectReference(JavaVM.NewHandle(JavaVM.Get(self.PeerReference.Handle).Fields.TryGetValue(encodedMember, out var value) ? value : null));

            public void SetValue(string encodedMember, IJavaPeerable self, JniObjectReference value) =>
                JavaVM.Get(self.PeerReference.Handle).Fields[encodedMember] = JavaVM.Get(value.Handle);
        }

        public sealed class JniStaticFields
        {
            private readonly JniPeerMembers _members;

            internal JniStaticFields(JniPeerMembers members) => _members = members;

            public JniObjectReference GetObjectValue(string encodedMember) =>
                new JniObjectReference(JavaVM.NewHandle(JavaVM.Class(_members.JniPeerTypeName)?.StaticFields[encodedMember]
                    ?? throw new MissingFieldException(_members.JniPeerTypeName, encodedMember)));
        }
    }
}
