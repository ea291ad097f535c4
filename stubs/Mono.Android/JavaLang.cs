// Stand-in for the Java.Lang, Android.Content and Android.App peer classes of Mono.Android that the
// Qualtrics binding derives from: a managed peer holds a handle to its Java object on the stand-in VM.
using System;
using System.Linq;
using System.Reflection;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
    [Register("java/lang/Object", DoNotGenerateAcw = true)]
    public class Object : IJavaObject, IJavaPeerable
    {
        private static readonly JniPeerMembers _members = new XAPeerMembers("java/lang/Object", typeof(Object));

        /// <summary>A managed subclass made in managed code gets a new Java object of its own class.</summary>
        public Object()
        {
            var name = GetType().GetCustomAttribute<RegisterAttribute>(false)?.Name ?? "mono/" + GetType().FullName.Replace('.', '/');
            var local = JavaVM.NewHandle(new JavaObject(name));
            SetHandle(local, JniHandleOwnership.TransferLocalRef);
        }

        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            if (handle != IntPtr.Zero)
            {
                SetHandle(handle, transfer);
            }
        }

        public IntPtr Handle { get; private set; }

        public JniObjectReference PeerReference => new JniObjectReference(Handle);

        public virtual JniPeerMembers JniPeerMembers => _members;

        protected virtual IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

        protected virtual Type ThresholdType => _members.ManagedPeerType;

        /// <summary>Keeps a global reference of its own to the Java object and becomes its peer.</summary>
        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            Handle = JNIEnv.NewGlobalRef(value);
            if (transfer == JniHandleOwnership.TransferLocalRef)
            {
                JNIEnv.DeleteLocalRef(value);
            }
            JavaVM.Get(Handle).Peer = this;
        }

        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject =>
            GetObject<T>(handle, transfer);

        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject =>
            (T)GetObject(handle, transfer, typeof(T));

        /// <summary>The object's managed peer, or a new wrapper of the type (an interface's invoker) for it.</summary>
        internal static IJavaObject GetObject(IntPtr handle, JniHandleOwnership transfer, Type type)
        {
            var obj = JavaVM.Get(handle);
            if (obj == null)
            {
                return null;
            }
            if (obj.Peer is IJavaObject peer && type.IsInstanceOfType(peer))
            {
                if (transfer == JniHandleOwnership.TransferLocalRef)
                {
                    JNIEnv.DeleteLocalRef(handle);
                }
                return peer;
            }
            if (type.IsInterface)
            {
                var invoker = type.GetCustomAttribute<RegisterAttribute>().Connector;
                type = type.Assembly.GetType(invoker.Replace('/', '+'), true);
            }
            // The new wrapper is always the requested type or its invoker here, whereas
            // Mono.Android picks the managed type that matches the object's Java class.
            return (IJavaObject)Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                null, new object[] { handle, transfer }, null);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Only the global reference is deleted here, and the Java object keeps this disposed
        /// instance as its peer, so a later GetObject on another handle to it returns this
        /// instance. Mono.Android, by contrast, unregisters the peer when it is disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (Handle != IntPtr.Zero)
            {
                JNIEnv.DeleteGlobalRef(Handle);
                Handle = IntPtr.Zero;
            }
        }
    }

    [Register("java/lang/Enum", DoNotGenerateAcw = true)]
    public abstract class Enum : Object
    {
        protected Enum(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    /// <summary>
    /// This class derives from Object here, so it is not a .NET exception and can't be thrown or
    /// caught. In Mono.Android, Java.Lang.Exception derives from Java.Lang.Throwable, which is a
    /// System.Exception.
    /// </summary>
    [Register("java/lang/Exception", DoNotGenerateAcw = true)]
    public class Exception : Object
    {
        protected Exception(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}

namespace Android.Content
{
    [Register("android/content/Context", DoNotGenerateAcw = true)]
    public abstract class Context : Java.Lang.Object
    {
        protected Context(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    [Register("android/content/Intent", DoNotGenerateAcw = true)]
    public class Intent : Java.Lang.Object
    {
        protected Intent(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    [Register("android/content/BroadcastReceiver", DoNotGenerateAcw = true)]
    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        protected BroadcastReceiver(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public abstract void OnReceive(Context context, Intent intent);
    }
}

namespace Android.App
{
    [Register("android/app/Fragment", DoNotGenerateAcw = true)]
    public class Fragment : Java.Lang.Object
    {
        protected Fragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    [Register("android/app/Application", DoNotGenerateAcw = true)]
    public class Application : Android.Content.Context
    {
        private static Application _context;

        protected Application(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>The application's context: the one Java application object of the stand-in VM.</summary>
        public static Android.Content.Context Context =>
            _context ?? (_context = new Application(JavaVM.NewHandle(new JavaObject("android/app/Application")), JniHandleOwnership.TransferLocalRef));
    }
}
