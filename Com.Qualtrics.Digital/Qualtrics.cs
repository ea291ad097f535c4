/*
 * Wraps a Java class so managed code can call its methods through JNI, and lets Java call back
 * into managed overrides. Each public method turns strings into Java local references and objects
 * into their handles, and builds a JNI argument array from them. It then invokes the Java method
 * named by an id string of the form name.signature through the shared _members table, and releases
 * the string references afterwards. Each overridable method also has a cached delegate, a getter
 * for that delegate named in its Register attribute, and a static n_ entry point that Java calls.
 * That entry point rebuilds managed objects from the raw handles and calls the virtual method, so
 * a managed subclass override runs. Instance is the static way to obtain the Java object, and
 * Properties reads and writes one of its fields.
 */
using System;
using System.Text;

using Android.Runtime;
using Java.Interop;

using SerializableAttribute = System.SerializableAttribute;
namespace Com.Qualtrics.Digital
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.qualtrics.digital']/class[@name='Qualtrics']"
	[global::Android.Runtime.Register ("com/qualtrics/digital/Qualtrics", DoNotGenerateAcw=true)]
	public class Qualtrics : global::Java.Lang.Object {
		/// <summary>
		/// Resolves and caches the Java class, method and field IDs used by every call in this
		/// type, looked up by the __id strings below; all instances share this one table.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/qualtrics/digital/Qualtrics", typeof (Qualtrics));

		/// <summary>
		/// Raw JNI handle of the Java class, taken from _members; `new` hides the base member of
		/// the same name so lookups through this type get this class.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Together with JniPeerMembers, these report the Java class and managed type this wrapper
		/// binds, which the base class uses to tell an instance of exactly this type from a managed
		/// subclass.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object handle without creating a new Java object; transfer says
		/// whether the wrapper takes over the given reference, as when GetObject surfaces a Java
		/// object as this type.
		/// </summary>
		protected Qualtrics (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Delegate for the Java-to-managed path of display, created on first request and then
		/// reused.
		/// </summary>
		static Delegate cb_display_Landroid_content_Context_;
		/// <summary>
		/// Named in the Register attribute of Display; the runtime calls it to get the function
		/// Java invokes when a managed subclass overrides Display, and CreateDelegate wraps the
		/// callback so managed exceptions are handled at the JNI boundary.
		/// </summary>
		static Delegate GetDisplay_Landroid_content_Context_Handler ()
		{
			if (cb_display_Landroid_content_Context_ == null)
				cb_display_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_Display_Landroid_content_Context_);
			return cb_display_Landroid_content_Context_;
		}

		/// <summary>
		/// Entry point from Java: finds the managed peers for the receiver and context with
		/// DoNotTransfer, because the incoming references belong to the JNI frame, then calls the
		/// virtual Display so any managed override answers.
		/// </summary>
		static bool n_Display_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Qualtrics.Digital.Qualtrics> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			var __ret = __this.Display (context);
			return __ret;
		}

		[global::Android.Runtime.Register ("display", "(Landroid/content/Context;)Z", "GetDisplay_Landroid_content_Context_Handler")]
		public virtual unsafe bool Display (global::Android.Content.Context context)
		{
			// Id in name.signature form; (Landroid/content/Context;)Z means one Context argument
			// and a Java boolean result, and it must match the Java declaration or the method
			// lookup fails.
			const string __id = "display.(Landroid/content/Context;)Z";
		
			try {
				var __args = stackalloc JniArgumentValue [1];
				// A null context is sent as IntPtr.Zero, which Java receives as null.
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// For an instance of exactly this type Java dispatches virtually; for a managed
				// subclass the Java implementation is called non-virtually, so an override that
				// calls base.Display does not loop back into itself.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				// Keeps the managed context alive until the call returns, so it cannot be
				// collected and its Java reference released while Java still uses the handle taken
				// above.
				GC.KeepAlive (context);
			}
		}

		static Delegate cb_displayTarget_Landroid_content_Context_Ljava_lang_String_;
		static Delegate GetDisplayTarget_Landroid_content_Context_Ljava_lang_String_Handler ()
		{
			if (cb_displayTarget_Landroid_content_Context_Ljava_lang_String_ == null)
				cb_displayTarget_Landroid_content_Context_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_DisplayTarget_Landroid_content_Context_Ljava_lang_String_);
			return cb_displayTarget_Landroid_content_Context_Ljava_lang_String_;
		}

		static void n_DisplayTarget_Landroid_content_Context_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context, IntPtr native_targetUrl)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Qualtrics.Digital.Qualtrics> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			// Java strings arrive as handles and are copied into managed strings here.
			var targetUrl = JNIEnv.GetString (native_targetUrl, JniHandleOwnership.DoNotTransfer);
			__this.DisplayTarget (context, targetUrl);
		}

		[global::Android.Runtime.Register ("displayTarget", "(Landroid/content/Context;Ljava/lang/String;)V", "GetDisplayTarget_Landroid_content_Context_Ljava_lang_String_Handler")]
		public virtual unsafe void DisplayTarget (global::Android.Content.Context context, string targetUrl)
		{
			const string __id = "displayTarget.(Landroid/content/Context;Ljava/lang/String;)V";

			// The Java string local reference is made before the try so the finally can delete it;
			// JNI local references are limited per frame, so each is freed as soon as the call is
			// done.
			var native_targetUrl = JNIEnv.NewString (targetUrl);
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue (native_targetUrl);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_targetUrl);
				GC.KeepAlive (context);
			}
		}

		static Delegate cb_evaluateTargetingLogic_Lcom_qualtrics_digital_IQualtricsCallback_;
		static Delegate GetEvaluateTargetingLogic_Lcom_qualtrics_digital_IQualtricsCallback_Handler ()
		{
			if (cb_evaluateTargetingLogic_Lcom_qualtrics_digital_IQualtricsCallback_ == null)
				cb_evaluateTargetingLogic_Lcom_qualtrics_digital_IQualtricsCallback_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_EvaluateTargetingLogic_Lcom_qualtrics_digital_IQualtricsCallback_);
			return cb_evaluateTargetingLogic_Lcom_qualtrics_digital_IQualtricsCallback_;
		}

		/// <summary>
		/// Same pattern as display: converts the receiver and callback handles to managed objects
		/// and calls the virtual EvaluateTargetingLogic.
		/// </summary>
		static void n_EvaluateTargetingLogic_Lcom_qualtrics_digital_IQualtricsCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native__callback)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Qualtrics.Digital.Qualtrics> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var _callback = global::Java.Lang.Object.GetObject<global::Com.Qualtrics.Digital.IQualtricsCallback> (native__callback, JniHandleOwnership.DoNotTransfer);
			__this.EvaluateTargetingLogic (_callback);
		}

		[global::Android.Runtime.Register ("evaluateTargetingLogic", "(Lcom/qualtrics/digital/IQualtricsCallback;)V", "GetEvaluateTargetingLogic_Lcom_qualtrics_digital_IQualtricsCallback_Handler")]
		public virtual unsafe void EvaluateTargetingLogic (global::Com.Qualtrics.Digital.IQualtricsCallback callback)
		{
			const string __id = "evaluateTargetingLogic.(Lcom/qualtrics/digital/IQualtricsCallback;)V";
		
			try {
				var __args = stackalloc JniArgumentValue [1];
				// A managed callback must also be a Java.Lang.Object, since the cast throws
				// otherwise; its Handle is the Java peer that the Java method receives.
				__args [0] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the callback's managed peer alive for the duration of the JNI call.
				GC.KeepAlive (callback);
			}
		}

		static Delegate cb_hide;
		static Delegate GetHideHandler ()
		{
			if (cb_hide == null)
				cb_hide = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_Hide);
			return cb_hide;
		}

		static bool n_Hide (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Qualtrics.Digital.Qualtrics> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The override's bool is returned directly and JNI maps it to the Java boolean result
			// of ()Z.
			return __this.Hide ();
		}

		[global::Android.Runtime.Register ("hide", "()Z", "GetHideHandler")]
		public virtual unsafe bool Hide ()
		{
			const string __id = "hide.()Z";
		
			try {
				// hide takes no arguments, so no argument buffer is allocated and null is passed;
				// the empty finally has nothing to release.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Delegate for the four-argument initialize overload; field and handler names spell out
		/// the full signature so the two initialize overloads keep separate callbacks.
		/// </summary>
		static Delegate cb_initialize_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Landroid_content_Context_;
		static Delegate GetInitialize_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Landroid_content_Context_Handler ()
		{
			if (cb_initialize_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Landroid_content_Context_ == null)
				cb_initialize_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_Initialize_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Landroid_content_Context_);
			return cb_initialize_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Landroid_content_Context_;
		}

		/// <summary>
		/// Converts the three string handles and the context handle in the order of the Java
		/// signature before calling the matching managed overload.
		/// </summary>
		static void n_Initialize_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_brandId, IntPtr native_zoneId, IntPtr native_interceptId, IntPtr native_context)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Qualtrics.Digital.Qualtrics> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var brandId = JNIEnv.GetString (native_brandId, JniHandleOwnership.DoNotTransfer);
			var zoneId = JNIEnv.GetString (native_zoneId, JniHandleOwnership.DoNotTransfer);
			var interceptId = JNIEnv.GetString (native_interceptId, JniHandleOwnership.DoNotTransfer);
			var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			__this.Initialize (brandId, zoneId, interceptId, context);
		}

		[global::Android.Runtime.Register ("initialize", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Landroid/content/Context;)V", "GetInitialize_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Landroid_content_Context_Handler")]
		public virtual unsafe void Initialize (string brandId, string zoneId, string interceptId, global::Android.Content.Context context)
		{
			const string __id = "initialize.(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Landroid/content/Context;)V";

			// All three Java strings are created before the try and deleted in the finally after
			// the call returns or throws.
			var native_brandId = JNIEnv.NewString (brandId);
			var native_zoneId = JNIEnv.NewString (zoneId);
			var native_interceptId = JNIEnv.NewString (interceptId);
			try {
				// Slot order must follow the signature: brandId, zoneId, interceptId, then the
				// context handle.
				var __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_brandId);
				__args [1] = new JniArgumentValue (native_zoneId);
				__args [2] = new JniArgumentValue (native_interceptId);
				__args [3] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_brandId);
				JNIEnv.DeleteLocalRef (native_zoneId);
				JNIEnv.DeleteLocalRef (native_interceptId);
				GC.KeepAlive (context);
			}
		}

		/// <summary>
		/// Delegate for the five-argument initialize overload that also takes an initialization
		/// callback.
		/// </summary>
		static Delegate cb_initialize_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Landroid_content_Context_Lcom_qualtrics_digital_IQualtricsInitializationCallback_;
		static Delegate GetInitialize_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Landroid_content_Context_Lcom_qualtrics_digital_IQualtricsInitializationCallback_Handler ()
		{
			if (cb_initialize_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Landroid_content_Context_Lcom_qualtrics_digital_IQualtricsInitializationCallback_ == null)
				cb_initialize_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Landroid_content_Context_Lcom_qualtrics_digital_IQualtricsInitializationCallback_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_Initialize_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Landroid_content_Context_Lcom_qualtrics_digital_IQualtricsInitializationCallback_);
			return cb_initialize_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Landroid_content_Context_Lcom_qualtrics_digital_IQualtricsInitializationCallback_;
		}

		static void n_Initialize_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Landroid_content_Context_Lcom_qualtrics_digital_IQualtricsInitializationCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_brandId, IntPtr native_zoneId, IntPtr native_interceptId, IntPtr native_context, IntPtr native__callback)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Qualtrics.Digital.Qualtrics> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var brandId = JNIEnv.GetString (native_brandId, JniHandleOwnership.DoNotTransfer);
			var zoneId = JNIEnv.GetString (native_zoneId, JniHandleOwnership.DoNotTransfer);
			var interceptId = JNIEnv.GetString (native_interceptId, JniHandleOwnership.DoNotTransfer);
			var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			var _callback = global::Java.Lang.Object.GetObject<global::Com.Qualtrics.Digital.IQualtricsInitializationCallback> (native__callback, JniHandleOwnership.DoNotTransfer);
			__this.Initialize (brandId, zoneId, interceptId, context, _callback);
		}

		[global::Android.Runtime.Register ("initialize", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Landroid/content/Context;Lcom/qualtrics/digital/IQualtricsInitializationCallback;)V", "GetInitialize_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Landroid_content_Context_Lcom_qualtrics_digital_IQualtricsInitializationCallback_Handler")]
		public virtual unsafe void Initialize (string brandId, string zoneId, string interceptId, global::Android.Content.Context context, global::Com.Qualtrics.Digital.IQualtricsInitializationCallback callback)
		{
			const string __id = "initialize.(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Landroid/content/Context;Lcom/qualtrics/digital/IQualtricsInitializationCallback;)V";

			var native_brandId = JNIEnv.NewString (brandId);
			var native_zoneId = JNIEnv.NewString (zoneId);
			var native_interceptId = JNIEnv.NewString (interceptId);
			try {
				// Five slots: the four of the shorter overload plus the callback handle, with any
				// null object passed as IntPtr.Zero.
				var __args = stackalloc JniArgumentValue [5];
				__args [0] = new JniArgumentValue (native_brandId);
				__args [1] = new JniArgumentValue (native_zoneId);
				__args [2] = new JniArgumentValue (native_interceptId);
				__args [3] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [4] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_brandId);
				JNIEnv.DeleteLocalRef (native_zoneId);
				JNIEnv.DeleteLocalRef (native_interceptId);
				// Both managed objects whose handles were passed stay alive until the Java call
				// has finished.
				GC.KeepAlive (context);
				GC.KeepAlive (callback);
			}
		}

		/// <summary>
		/// Register names no connector because a static method cannot be overridden, so Instance
		/// has no handler, cached delegate or n_ entry point.
		/// </summary>
		[global::Android.Runtime.Register ("instance", "()Lcom/qualtrics/digital/Qualtrics;", "")]
		public static unsafe global::Com.Qualtrics.Digital.Qualtrics Instance ()
		{
			const string __id = "instance.()Lcom/qualtrics/digital/Qualtrics;";
		
			try {
				// Static call through the class rather than an instance; null means no arguments.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// TransferLocalRef hands the returned local reference to GetObject, which returns
				// the existing managed peer or a new wrapper and releases that reference; a Java
				// null yields null.
				return global::Java.Lang.Object.GetObject<Com.Qualtrics.Digital.Qualtrics> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		static Delegate cb_registerViewVisit_Ljava_lang_String_;
		static Delegate GetRegisterViewVisit_Ljava_lang_String_Handler ()
		{
			if (cb_registerViewVisit_Ljava_lang_String_ == null)
				cb_registerViewVisit_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_RegisterViewVisit_Ljava_lang_String_);
			return cb_registerViewVisit_Ljava_lang_String_;
		}

		/// <summary>
		/// Copies the view name from its Java string handle and calls the virtual
		/// RegisterViewVisit.
		/// </summary>
		static void n_RegisterViewVisit_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_viewName)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Qualtrics.Digital.Qualtrics> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var viewName = JNIEnv.GetString (native_viewName, JniHandleOwnership.DoNotTransfer);
			__this.RegisterViewVisit (viewName);
		}

		[global::Android.Runtime.Register ("registerViewVisit", "(Ljava/lang/String;)V", "GetRegisterViewVisit_Ljava_lang_String_Handler")]
		public virtual unsafe void RegisterViewVisit (string viewName)
		{
			const string __id = "registerViewVisit.(Ljava/lang/String;)V";

			// The view name becomes a Java local reference that the finally deletes whether or not
			// the call throws.
			var native_viewName = JNIEnv.NewString (viewName);
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_viewName);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_viewName);
			}
		}

		static Delegate cb_resetTimer;
		static Delegate GetResetTimerHandler ()
		{
			if (cb_resetTimer == null)
				cb_resetTimer = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ResetTimer);
			return cb_resetTimer;
		}

		static void n_ResetTimer (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Qualtrics.Digital.Qualtrics> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ResetTimer ();
		}

		[global::Android.Runtime.Register ("resetTimer", "()V", "GetResetTimerHandler")]
		public virtual unsafe void ResetTimer ()
		{
			const string __id = "resetTimer.()V";
		
			try {
				// No-argument void call: null argument pointer and nothing to release, as with
				// ResetViewCounter below.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		static Delegate cb_resetViewCounter;
		static Delegate GetResetViewCounterHandler ()
		{
			if (cb_resetViewCounter == null)
				cb_resetViewCounter = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ResetViewCounter);
			return cb_resetViewCounter;
		}

		static void n_ResetViewCounter (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Qualtrics.Digital.Qualtrics> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ResetViewCounter ();
		}

		[global::Android.Runtime.Register ("resetViewCounter", "()V", "GetResetViewCounterHandler")]
		public virtual unsafe void ResetViewCounter ()
		{
			const string __id = "resetViewCounter.()V";
		
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Bound to the Java instance field properties, not to a method, so each get and set goes
		/// straight to the field through JNI.
		/// </summary>
		[global::Android.Runtime.Register ("properties")]
		public global::Com.Qualtrics.Digital.Properties Properties {
			get {
				// Field id in name.type form, with the field's JNI type descriptor after the dot.
				const string __id = "properties.Lcom/qualtrics/digital/Properties;";

				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				// Each read fetches the field anew; its local reference is given to GetObject,
				// which releases it.
				return global::Java.Lang.Object.GetObject<global::Com.Qualtrics.Digital.Properties> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}

			set {
				const string __id = "properties.Lcom/qualtrics/digital/Properties;";

				// Makes a new local reference for value, IntPtr.Zero for null, which the finally
				// deletes once the field has been set.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}
	}
}
