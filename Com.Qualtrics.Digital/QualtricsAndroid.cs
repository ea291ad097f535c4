/*
 * Exposes a set of Java fragment, result, enum and callback types to C#, with every member
 * forwarded through JNI. Calls from C# go through each class's static `_members` table, which
 * looks up Java methods and fields by "name.signature" strings; calls from Java into C# overrides
 * go through lazily created `n_` delegates that find the managed peer and invoke the virtual
 * member. The button-pressed listener is bridged both ways:
 * `IOnCreativeButtonPressedListenerInvoker` wraps a listener written in Java, while
 * `IOnCreativeButtonPressedListenerImplementor` is a Java object that forwards each press to a C#
 * `EventHandler`. Arguments are turned into JNI local references and released after the call, and
 * every returned object reference is handed to its wrapper with `TransferLocalRef`, so the wrapper
 * takes over that reference.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Qualtrics.Digital
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.qualtrics.digital']/class[@name='QualtricsPopOverFragment']"
	[global::Android.Runtime.Register ("com/qualtrics/digital/QualtricsPopOverFragment", DoNotGenerateAcw=true)]
	public class QualtricsPopOverFragment : global::Android.App.Fragment {
		/// <summary>
		/// The JNI handle of the Java class behind this wrapper. It is read from the shared
		/// `_members` table, so every instance gets the same value.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Exposes the per-class member table so that calls made through the base `Fragment`
		/// resolve against this Java class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// `ThresholdClass` and `ThresholdType` name the class this wrapper binds. The runtime
		/// compares them with an instance's real type to choose between virtual and non-virtual
		/// Java dispatch when a C# subclass calls into base members.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The runtime uses this constructor to wrap a Java object that already exists. `transfer`
		/// says whether the wrapper takes ownership of `javaReference` or only borrows it.
		/// </summary>
		protected QualtricsPopOverFragment (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.qualtrics.digital']/class[@name='QualtricsPopOverFragment']/constructor[@name='QualtricsPopOverFragment' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe QualtricsPopOverFragment () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// When the runtime builds this object for a Java instance created on the Java side,
			// the handle is already set. Creating a second Java object here would leave two peers
			// for one wrapper, so the constructor returns.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Passing `GetType()` instead of this class makes a C# subclass create its own
				// Java peer class, so that its overrides are reachable from Java.
				var __ret = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// The wrapper takes ownership of the local reference from `StartCreateInstance`.
				// `FinishCreateInstance` then runs the Java no-argument constructor, and that call
				// needs this handle to be set already.
				SetHandle (__ret.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.qualtrics.digital']/class[@name='QualtricsPopOverFragment']/method[@name='newInstance' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int']]"
		[Register ("newInstance", "(Ljava/lang/String;I)Lcom/qualtrics/digital/QualtricsPopOverFragment;", "")]
		public unsafe static global::Com.Qualtrics.Digital.QualtricsPopOverFragment NewInstance (string serializedCreativeDefinition, int widthPixels)
		{
			// The managed string becomes a JNI local reference. The `finally` block frees it
			// whether the Java call returns or throws.
			IntPtr native_serializedCreativeDefinition = JNIEnv.NewString (serializedCreativeDefinition);
			try {
				// The two argument slots must match the order in the signature
				// `(Ljava/lang/String;I)`: the string first, then the pixel width.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_serializedCreativeDefinition);
				__args [1] = new JniArgumentValue (widthPixels);
				// Calls the static Java factory. The returned local reference is handed to
				// `GetObject`, which wraps it in a `QualtricsPopOverFragment` or reuses a peer
				// that already exists.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("newInstance.(Ljava/lang/String;I)Lcom/qualtrics/digital/QualtricsPopOverFragment;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Qualtrics.Digital.QualtricsPopOverFragment> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// JNI local references are limited in number. Without this release, repeated calls
				// from one native frame would keep piling them up.
				JNIEnv.DeleteLocalRef (native_serializedCreativeDefinition);
			}
		}

		/// <summary>
		/// The lookup table for this Java class. Every forwarding member above goes through it, and
		/// it caches method and field IDs by their "name.signature" keys.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/qualtrics/digital/QualtricsPopOverFragment", typeof (QualtricsPopOverFragment));

		// Metadata.xml XPath interface reference: path="/api/package[@name='com.qualtrics.digital']/class[@name='QualtricsPopOverFragment']/interface[@name='QualtricsPopOverFragment.OnCreativeButtonPressedListener']"
		[Register ("com/qualtrics/digital/QualtricsPopOverFragment$OnCreativeButtonPressedListener", DoNotGenerateAcw=true)]
		internal class IOnCreativeButtonPressedListenerInvoker : global::Java.Lang.Object, global::Com.Qualtrics.Digital.QualtricsPopOverFragment.IOnCreativeButtonPressedListener {

			/// <summary>
			/// A global reference to the concrete Java class of the wrapped listener, held per
			/// instance. `OnCreativeButtonPressed` resolves its method ID against it, and `Dispose`
			/// releases it.
			/// </summary>
			IntPtr class_ref;

			/// <summary>
			/// The Java class of the listener interface itself. `Validate` uses it to check that a
			/// handle implements the interface.
			/// </summary>
			static IntPtr java_class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Returns the object's concrete class, not the interface class, because JNI needs a
			/// real class to resolve virtual calls on this instance.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Gives callers a typed wrapper for a raw listener handle. Depending on `transfer`,
			/// the wrapper either adopts the reference or leaves it with the caller.
			/// </summary>
			public static new IOnCreativeButtonPressedListener GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<global::Com.Qualtrics.Digital.QualtricsPopOverFragment.IOnCreativeButtonPressedListener> (handle, transfer);
			}

			/// <summary>
			/// Runs as the base-constructor argument, so a handle that does not implement the Java
			/// interface throws `InvalidCastException` before any wrapper state is built. For
			/// example, wrapping a plain Java `String` handle would throw here.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.qualtrics.digital.QualtricsPopOverFragment.OnCreativeButtonPressedListener"));
				return handle;
			}

			/// <summary>
			/// Releases the global class reference before the base object drops its own handle.
			/// Zeroing the field keeps a second `Dispose` call from deleting the same reference
			/// twice.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			/// <summary>
			/// `GetObjectClass` returns a local reference that dies with the current JNI frame. The
			/// constructor promotes it to a global reference, which stays valid for the wrapper's
			/// lifetime, and then frees the local one.
			/// </summary>
			public IOnCreativeButtonPressedListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// A cached JNI callback shared by all instances. It is built at most once per process,
			/// on the first call to the getter below.
			/// </summary>
			static Delegate cb_onCreativeButtonPressed_Ljava_lang_String_;
#pragma warning disable 0169
			/// <summary>
			/// The interface's `Register` attribute names this method as its connector. It is asked
			/// for when a C# type implementing the listener is registered with Java, and it
			/// supplies the native entry point for `onCreativeButtonPressed`.
			/// </summary>
			static Delegate GetOnCreativeButtonPressed_Ljava_lang_String_Handler ()
			{
				if (cb_onCreativeButtonPressed_Ljava_lang_String_ == null)
					cb_onCreativeButtonPressed_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnCreativeButtonPressed_Ljava_lang_String_);
				return cb_onCreativeButtonPressed_Ljava_lang_String_;
			}

			/// <summary>
			/// The entry point Java calls. `native__this` is the Java object whose class registered
			/// the callback, and `native_p0` is its string argument. Both references belong to
			/// Java, so they are read with `DoNotTransfer` and never freed here.
			/// </summary>
			static void n_OnCreativeButtonPressed_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				// Finds the managed object that is the peer of the Java caller. The call is then
				// dispatched through the interface, so it reaches the C# implementation.
				global::Com.Qualtrics.Digital.QualtricsPopOverFragment.IOnCreativeButtonPressedListener __this = global::Java.Lang.Object.GetObject<global::Com.Qualtrics.Digital.QualtricsPopOverFragment.IOnCreativeButtonPressedListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.OnCreativeButtonPressed (p0);
			}
#pragma warning restore 0169

			/// <summary>
			/// The method ID is looked up on the first call and cached per instance, because
			/// `class_ref` can differ between wrapped objects.
			/// </summary>
			IntPtr id_onCreativeButtonPressed_Ljava_lang_String_;
			public unsafe void OnCreativeButtonPressed (string p0)
			{
				if (id_onCreativeButtonPressed_Ljava_lang_String_ == IntPtr.Zero)
					id_onCreativeButtonPressed_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onCreativeButtonPressed", "(Ljava/lang/String;)V");
				// Passes the managed string as a new local reference and frees it after the Java
				// method returns.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// Calls virtually on the wrapped Java object, so the listener's own Java
				// implementation runs.
				JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_onCreativeButtonPressed_Ljava_lang_String_, __args);
				JNIEnv.DeleteLocalRef (native_p0);
			}

			/// <summary>
			/// The member table keyed by the nested Java interface name. `java_class_ref` reads it,
			/// so the interface class is resolved once per process.
			/// </summary>
			internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/qualtrics/digital/QualtricsPopOverFragment$OnCreativeButtonPressedListener", typeof (IOnCreativeButtonPressedListenerInvoker));
		}

		/// <summary>
		/// Carries the string the listener received, so that subscribers to a C# event handler can
		/// read it as `P0`.
		/// </summary>
		public class CreativeButtonPressedEventArgs : global::System.EventArgs {

			public CreativeButtonPressedEventArgs (string p0)
			{
				this.p0 = p0;
			}

			string p0;
			public string P0 {
				get { return p0; }
			}
		}

		/// <summary>
		/// A Java-visible class whose Java side forwards `onCreativeButtonPressed` into this
		/// managed object. This is how a plain C# `EventHandler` can act as the Java listener.
		/// </summary>
		[global::Android.Runtime.Register ("mono/com/qualtrics/digital/QualtricsPopOverFragment_OnCreativeButtonPressedListenerImplementor")]
		internal sealed class IOnCreativeButtonPressedListenerImplementor : global::Java.Lang.Object, IOnCreativeButtonPressedListener {
			/// <summary>
			/// The object reported as the event sender to every handler. It is fixed at
			/// construction.
			/// </summary>
			object sender;

			/// <summary>
			/// Starts creating the Java peer by naming its class and the no-argument constructor
			/// signature. The returned local reference is taken over by the base object.
			/// </summary>
			public IOnCreativeButtonPressedListenerImplementor (object sender) :
				base (
					global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/qualtrics/digital/QualtricsPopOverFragment_OnCreativeButtonPressedListenerImplementor", "()V"),
					JniHandleOwnership.TransferLocalRef)
			{
				// Completes the Java construction only after the handle is set. The sender is
				// stored after that, so it is in place before the first press can be delivered.
				global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle,
				                                                     "()V");
				this.sender = sender;
			}

			/// <summary>
			/// A public multicast field, not an event. Handlers are combined into it or removed
			/// from it directly, and an empty list leaves it `null`.
			/// </summary>
			public global::System.EventHandler<global::Com.Qualtrics.Digital.QualtricsPopOverFragment.CreativeButtonPressedEventArgs> Handler;

			public void OnCreativeButtonPressed (string p0)
			{
				// Copies the delegate into a local first, so that a handler removed on another
				// thread between the check and the call cannot turn into a null invocation.
				var __h = Handler;
				if (__h != null)
					__h (sender, new global::Com.Qualtrics.Digital.QualtricsPopOverFragment.CreativeButtonPressedEventArgs (p0));
			}

			/// <summary>
			/// Returns `true` once no handler remains. Callers can use it to decide whether the
			/// Java listener still has anything to forward to.
			/// </summary>
			internal static bool __IsEmpty (IOnCreativeButtonPressedListenerImplementor value)
			{
				return  value.Handler == null;
			}
		}

		// Metadata.xml XPath interface reference: path="/api/package[@name='com.qualtrics.digital']/class[@name='QualtricsPopOverFragment']/interface[@name='QualtricsPopOverFragment.OnCreativeButtonPressedListener']"
		[global::Android.Runtime.Register ("com/qualtrics/digital/QualtricsPopOverFragment$OnCreativeButtonPressedListener", "", "Com.Qualtrics.Digital.QualtricsPopOverFragment/IOnCreativeButtonPressedListenerInvoker")]
		public interface IOnCreativeButtonPressedListener : global::Android.Runtime.IJavaObject, global::System.IDisposable {

			/// <summary>
			/// The third `Register` argument names the connector method and the invoker type in the
			/// binding assembly. This is how the runtime finds
			/// `GetOnCreativeButtonPressed_Ljava_lang_String_Handler` when a C# class implements
			/// this interface.
			/// </summary>
			[Register ("onCreativeButtonPressed", "(Ljava/lang/String;)V", "GetOnCreativeButtonPressed_Ljava_lang_String_Handler:Com.Qualtrics.Digital.QualtricsPopOverFragment/IOnCreativeButtonPressedListenerInvoker, QualtricsAndroid")]
			void OnCreativeButtonPressed (string p0);

		}
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.qualtrics.digital']/class[@name='QualtricsSurveyFragment']"
	[global::Android.Runtime.Register ("com/qualtrics/digital/QualtricsSurveyFragment", DoNotGenerateAcw=true)]
	public class QualtricsSurveyFragment : global::Android.App.Fragment {
		/// <summary>
		/// The JNI class handle for the survey fragment's Java class, shared by every instance
		/// through `_members`.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// As in the pop-over fragment, the runtime compares these two members with the real type
		/// to decide when a call from a C# subclass must be made non-virtually.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java fragment that already exists. The runtime uses it when a Java call hands
		/// back a survey fragment.
		/// </summary>
		protected QualtricsSurveyFragment (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.qualtrics.digital']/class[@name='QualtricsSurveyFragment']/constructor[@name='QualtricsSurveyFragment' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe QualtricsSurveyFragment () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creating a Java object when the runtime has already attached one, for example
			// when the fragment was created by Java and then wrapped.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Creates the Java peer for the runtime type, so that a C# subclass gets its own
				// peer class. It then adopts the local reference and runs the `()V` constructor.
				var __ret = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__ret.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.qualtrics.digital']/class[@name='QualtricsSurveyFragment']/method[@name='newInstance' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='java.lang.String']]"
		[Register ("newInstance", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Lcom/qualtrics/digital/QualtricsSurveyFragment;", "")]
		public unsafe static global::Com.Qualtrics.Digital.QualtricsSurveyFragment NewInstance (string url, string interceptID, string creativeID, string actionSetID)
		{
			// All four strings are converted before the `try` block.
			IntPtr native_url = JNIEnv.NewString (url);
			IntPtr native_interceptID = JNIEnv.NewString (interceptID);
			IntPtr native_creativeID = JNIEnv.NewString (creativeID);
			IntPtr native_actionSetID = JNIEnv.NewString (actionSetID);
			try {
				// The order of the four slots must match the Java signature: URL, intercept ID,
				// creative ID, action set ID. Swapping two of them would pass the values to the
				// wrong parameters without any error, because all four are strings.
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_url);
				__args [1] = new JniArgumentValue (native_interceptID);
				__args [2] = new JniArgumentValue (native_creativeID);
				__args [3] = new JniArgumentValue (native_actionSetID);
				// Invokes the static Java factory and wraps the returned fragment, taking
				// ownership of its local reference.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("newInstance.(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Lcom/qualtrics/digital/QualtricsSurveyFragment;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Qualtrics.Digital.QualtricsSurveyFragment> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// All four local references are freed on both the success path and the exception
				// path.
				JNIEnv.DeleteLocalRef (native_url);
				JNIEnv.DeleteLocalRef (native_interceptID);
				JNIEnv.DeleteLocalRef (native_creativeID);
				JNIEnv.DeleteLocalRef (native_actionSetID);
			}
		}

		/// <summary>
		/// The per-class table through which `NewInstance` and the constructor reach the Java
		/// class.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/qualtrics/digital/QualtricsSurveyFragment", typeof (QualtricsSurveyFragment));
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.qualtrics.digital']/class[@name='TargetingResult']"
	[global::Android.Runtime.Register ("com/qualtrics/digital/TargetingResult", DoNotGenerateAcw=true)]
	public class TargetingResult : global::Java.Lang.Object {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.qualtrics.digital']/class[@name='TargetingResult']/method[@name='getError' and count(parameter)=0]"
		public virtual unsafe global::Java.Lang.Exception Error {
			// The third `Register` argument names `GetGetErrorHandler`, which lets a C# subclass
			// override this getter for Java callers too.
			[Register ("getError", "()Ljava/lang/Exception;", "GetGetErrorHandler")]
			get {
				// The "name.signature" key used to find the Java method ID, which `_members`
				// caches after the first lookup.
				const string __id = "getError.()Ljava/lang/Exception;";
				try {
					// Uses virtual dispatch so that a Java subclass's override of `getError` runs.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// Wraps the returned exception with `TransferLocalRef`, so the wrapper owns
					// and later frees the local reference.
					return global::Java.Lang.Object.GetObject<global::Java.Lang.Exception> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.qualtrics.digital']/class[@name='TargetingResult']/method[@name='getSurveyUrl' and count(parameter)=0]"
		public virtual unsafe string SurveyUrl {
			[Register ("getSurveyUrl", "()Ljava/lang/String;", "GetGetSurveyUrlHandler")]
			get {
				const string __id = "getSurveyUrl.()Ljava/lang/String;";
				try {
					// Calls the Java getter for the URL. `JNIEnv.GetString` copies the Java string
					// into a managed string and, because of `TransferLocalRef`, also releases the
					// local reference.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.qualtrics.digital']/class[@name='TargetingResult']/method[@name='getTargetingResultStatus' and count(parameter)=0]"
		public virtual unsafe global::Com.Qualtrics.Digital.TargetingResultStatus TargetingResultStatus {
			[Register ("getTargetingResultStatus", "()Lcom/qualtrics/digital/TargetingResultStatus;", "GetGetTargetingResultStatusHandler")]
			get {
				const string __id = "getTargetingResultStatus.()Lcom/qualtrics/digital/TargetingResultStatus;";
				try {
					// Gets the Java enum constant and wraps it as a `TargetingResultStatus`. The
					// wrapper's members can then be compared with the static constants defined on
					// that class.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Qualtrics.Digital.TargetingResultStatus> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.qualtrics.digital']/class[@name='TargetingResult']/method[@name='passed' and count(parameter)=0]"
		[Register ("passed", "()Z", "GetPassedHandler")]
		public virtual unsafe bool Passed ()
		{
			const string __id = "passed.()Z";
			try {
				// A Java `boolean` comes back as a plain value, so there is no reference to
				// manage.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.qualtrics.digital']/class[@name='TargetingResult']/method[@name='recordClick' and count(parameter)=0]"
		[Register ("recordClick", "()V", "GetRecordClickHandler")]
		public virtual unsafe void RecordClick ()
		{
			const string __id = "recordClick.()V";
			try {
				// Calls Java `recordClick` on this object. It takes no arguments and returns
				// nothing, so the method has no values or references to convert.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.qualtrics.digital']/class[@name='TargetingResult']/method[@name='recordImpression' and count(parameter)=0]"
		[Register ("recordImpression", "()V", "GetRecordImpressionHandler")]
		public virtual unsafe void RecordImpression ()
		{
			const string __id = "recordImpression.()V";
			try {
				// Calls Java `recordImpression` in the same way as `RecordClick`.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}
		/// <summary>
		/// This field is declared after the members that use it. A static readonly initializer
		/// still runs before any static or instance member of the class is first used, so the order
		/// of declarations does not matter.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/qualtrics/digital/TargetingResult", typeof (TargetingResult));

		/// <summary>
		/// The Java class handle for `TargetingResult`, resolved once per process through
		/// `_members`.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// The runtime compares `ThresholdClass` and `ThresholdType` with the runtime type to tell
		/// a bound instance from a C# subclass when it chooses how to dispatch.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The only constructor, and it only wraps an existing Java object. Managed code therefore
		/// gets instances from Java, for example as the argument to `IQualtricsCallback.Run`.
		/// </summary>
		protected TargetingResult (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
#pragma warning disable 0169
		/// <summary>
		/// Each `cb_` field caches the JNI delegate for one overridable member, and all instances
		/// share it. Its getter builds the delegate on first request.
		/// </summary>
		static Delegate cb_getError;
		static Delegate GetGetErrorHandler ()
		{
			if (cb_getError == null)
				cb_getError = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetError);
			return cb_getError;
		}

		/// <summary>
		/// Java calls this when a C# subclass overrides `Error`. It finds the managed peer without
		/// taking ownership of Java's reference and returns a new local reference for Java to own.
		/// </summary>
		static IntPtr n_GetError (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Qualtrics.Digital.TargetingResult __this = global::Java.Lang.Object.GetObject<global::Com.Qualtrics.Digital.TargetingResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Error);
		}
#pragma warning restore 0169
#pragma warning disable 0169
		static Delegate cb_getSurveyUrl;
		static Delegate GetGetSurveyUrlHandler ()
		{
			if (cb_getSurveyUrl == null)
				cb_getSurveyUrl = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSurveyUrl);
			return cb_getSurveyUrl;
		}

		/// <summary>
		/// Returns the URL as a new Java string. It is a local reference created for the Java
		/// caller, so it is not freed here.
		/// </summary>
		static IntPtr n_GetSurveyUrl (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Qualtrics.Digital.TargetingResult __this = global::Java.Lang.Object.GetObject<global::Com.Qualtrics.Digital.TargetingResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.SurveyUrl);
		}
#pragma warning restore 0169
#pragma warning disable 0169
		static Delegate cb_getTargetingResultStatus;
		static Delegate GetGetTargetingResultStatusHandler ()
		{
			if (cb_getTargetingResultStatus == null)
				cb_getTargetingResultStatus = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetTargetingResultStatus);
			return cb_getTargetingResultStatus;
		}

		/// <summary>
		/// Forwards to the managed `TargetingResultStatus` property and turns the result into a
		/// local reference for the Java caller.
		/// </summary>
		static IntPtr n_GetTargetingResultStatus (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Qualtrics.Digital.TargetingResult __this = global::Java.Lang.Object.GetObject<global::Com.Qualtrics.Digital.TargetingResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.TargetingResultStatus);
		}
#pragma warning restore 0169
#pragma warning disable 0169
		static Delegate cb_passed;
		static Delegate GetPassedHandler ()
		{
			if (cb_passed == null)
				cb_passed = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_Passed);
			return cb_passed;
		}

		/// <summary>
		/// A bool maps straight onto a JNI boolean, so the result of the C# `Passed` override is
		/// returned without conversion.
		/// </summary>
		static bool n_Passed (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Qualtrics.Digital.TargetingResult __this = global::Java.Lang.Object.GetObject<global::Com.Qualtrics.Digital.TargetingResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Passed ();
		}
#pragma warning restore 0169
#pragma warning disable 0169
		static Delegate cb_recordClick;
		static Delegate GetRecordClickHandler ()
		{
			if (cb_recordClick == null)
				cb_recordClick = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_RecordClick);
			return cb_recordClick;
		}

		/// <summary>
		/// The native entry point for `recordClick`. It takes no arguments, so it only finds the
		/// peer and calls the virtual method.
		/// </summary>
		static void n_RecordClick (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Qualtrics.Digital.TargetingResult __this = global::Java.Lang.Object.GetObject<global::Com.Qualtrics.Digital.TargetingResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.RecordClick ();
		}
#pragma warning restore 0169
#pragma warning disable 0169
		static Delegate cb_recordImpression;
		static Delegate GetRecordImpressionHandler ()
		{
			if (cb_recordImpression == null)
				cb_recordImpression = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_RecordImpression);
			return cb_recordImpression;
		}

		/// <summary>
		/// The native entry point for `recordImpression`. It works the same way as `n_RecordClick`.
		/// </summary>
		static void n_RecordImpression (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Qualtrics.Digital.TargetingResult __this = global::Java.Lang.Object.GetObject<global::Com.Qualtrics.Digital.TargetingResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.RecordImpression ();
		}
#pragma warning restore 0169
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.qualtrics.digital']/class[@name='TargetingResultStatus']"
	[global::Android.Runtime.Register ("com/qualtrics/digital/TargetingResultStatus", DoNotGenerateAcw=true)]
	public sealed class TargetingResultStatus : global::Java.Lang.Enum {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.qualtrics.digital']/class[@name='TargetingResultStatus']/field[@name='error']"
		[Register ("error")]
		public static global::Com.Qualtrics.Digital.TargetingResultStatus Error {
			// Reads the Java static field each time the property is read; nothing is cached on the
			// C# side. The field holds an enum constant, and its local reference is handed to the
			// wrapper.
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Qualtrics.Digital.TargetingResultStatus> (_members.StaticFields.GetObjectValue ("error.Lcom/qualtrics/digital/TargetingResultStatus;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.qualtrics.digital']/class[@name='TargetingResultStatus']/field[@name='failedLogic']"
		[Register ("failedLogic")]
		public static global::Com.Qualtrics.Digital.TargetingResultStatus FailedLogic {
			// Reads the Java constant `failedLogic` through the static-field API, in the same way
			// as `Error`.
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Qualtrics.Digital.TargetingResultStatus> (_members.StaticFields.GetObjectValue ("failedLogic.Lcom/qualtrics/digital/TargetingResultStatus;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.qualtrics.digital']/class[@name='TargetingResultStatus']/field[@name='multipleDisplayPrevented']"
		[Register ("multipleDisplayPrevented")]
		public static global::Com.Qualtrics.Digital.TargetingResultStatus MultipleDisplayPrevented {
			// Reads the Java constant `multipleDisplayPrevented` on each access.
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Qualtrics.Digital.TargetingResultStatus> (_members.StaticFields.GetObjectValue ("multipleDisplayPrevented.Lcom/qualtrics/digital/TargetingResultStatus;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.qualtrics.digital']/class[@name='TargetingResultStatus']/field[@name='passed']"
		[Register ("passed")]
		public static global::Com.Qualtrics.Digital.TargetingResultStatus Passed {
			// Reads the Java constant `passed`. It is a static enum constant, separate from the
			// `Passed()` instance method on `TargetingResult`.
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Qualtrics.Digital.TargetingResultStatus> (_members.StaticFields.GetObjectValue ("passed.Lcom/qualtrics/digital/TargetingResultStatus;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.qualtrics.digital']/class[@name='TargetingResultStatus']/field[@name='sampledOut']"
		[Register ("sampledOut")]
		public static global::Com.Qualtrics.Digital.TargetingResultStatus SampledOut {
			// Reads the Java constant `sampledOut` on each access.
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Qualtrics.Digital.TargetingResultStatus> (_members.StaticFields.GetObjectValue ("sampledOut.Lcom/qualtrics/digital/TargetingResultStatus;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.qualtrics.digital']/class[@name='TargetingResultStatus']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/qualtrics/digital/TargetingResultStatus;", "")]
		public unsafe static global::Com.Qualtrics.Digital.TargetingResultStatus ValueOf (string name)
		{
			// The name is converted to a Java string and freed in the `finally` block. Java enum
			// `valueOf` matches names exactly and throws `IllegalArgumentException` when the name
			// is unknown.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				// The Java method receives the name and returns the matching constant, which is
				// then wrapped and owned here.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/qualtrics/digital/TargetingResultStatus;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Qualtrics.Digital.TargetingResultStatus> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.qualtrics.digital']/class[@name='TargetingResultStatus']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/qualtrics/digital/TargetingResultStatus;", "")]
		public unsafe static global::Com.Qualtrics.Digital.TargetingResultStatus[] Values ()
		{
			try {
				// Java `values()` returns a new array of every constant in declaration order.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/qualtrics/digital/TargetingResultStatus;", null);
				// `JNIEnv.GetArray` turns the Java array into a managed array whose elements are
				// wrapped as `TargetingResultStatus`, and it releases the array's local reference.
				return (TargetingResultStatus[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (TargetingResultStatus));
			} finally {
			}
		}
		/// <summary>
		/// The per-class table used by every static field read and static method call in this enum.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/qualtrics/digital/TargetingResultStatus", typeof (TargetingResultStatus));

		/// <summary>
		/// The class handle for the Java enum type, taken from `_members`.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Like the other wrappers, this enum reports its Java class and managed type so that the
		/// runtime can choose the right dispatch.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The constructor is internal and the class is sealed. Instances therefore come only from
		/// the runtime wrapping existing Java enum constants.
		/// </summary>
		internal TargetingResultStatus (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.qualtrics.digital']/interface[@name='IQualtricsCallback']"
	[Register ("com/qualtrics/digital/IQualtricsCallback", "", "Com.Qualtrics.Digital.IQualtricsCallbackInvoker")]
	public interface IQualtricsCallback : IJavaObject, IDisposable {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.qualtrics.digital']/interface[@name='IQualtricsCallback']/method[@name='run' and count(parameter)=1 and parameter[1][@type='com.qualtrics.digital.TargetingResult']]"
		[Register ("run", "(Lcom/qualtrics/digital/TargetingResult;)V", "GetRun_Lcom_qualtrics_digital_TargetingResult_Handler:Com.Qualtrics.Digital.IQualtricsCallbackInvoker, QualtricsAndroid")]
		void Run (global::Com.Qualtrics.Digital.TargetingResult p0);
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.qualtrics.digital']/interface[@name='IQualtricsInitializationCallback']"
	[Register ("com/qualtrics/digital/IQualtricsInitializationCallback", "", "Com.Qualtrics.Digital.IQualtricsInitializationCallbackInvoker")]
	public interface IQualtricsInitializationCallback : IJavaObject, IDisposable {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.qualtrics.digital']/interface[@name='IQualtricsInitializationCallback']/method[@name='run' and count(parameter)=1 and parameter[1][@type='com.qualtrics.digital.InitializationResult']]"
		[Register ("run", "(Lcom/qualtrics/digital/InitializationResult;)V", "GetRun_Lcom_qualtrics_digital_InitializationResult_Handler:Com.Qualtrics.Digital.IQualtricsInitializationCallbackInvoker, QualtricsAndroid")]
		void Run (global::Com.Qualtrics.Digital.InitializationResult p0);
	}
}
