/*
 * Lets managed code hold Java objects that implement the two survey callback interfaces and call
 * them in both directions. For a Java callback object, the constructor checks the handle against
 * the interface and keeps a global reference to the object's concrete class. Run then looks up the
 * run method on that class once and calls it with the result's handle. For a managed callback seen
 * from Java, the n_Run handlers wrap both handles without taking ownership and forward to the
 * managed Run. Dispose frees the global class reference before the base wrapper is disposed; the
 * two invokers differ only in interface and argument type.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Qualtrics.Digital
{
	[global::Android.Runtime.Register ("com/qualtrics/digital/IQualtricsCallback", DoNotGenerateAcw=true)]
	internal class IQualtricsCallbackInvoker : global::Java.Lang.Object, IQualtricsCallback {

		/// <summary>
		/// Handle of the interface type, used only to test incoming handles; it is distinct from
		/// class_ref, which is the concrete class of the wrapped object.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Global reference to the wrapped object's runtime class, owned by this instance and freed
		/// in Dispose; method IDs are resolved against it.
		/// </summary>
		IntPtr class_ref;

		public static IQualtricsCallback GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IQualtricsCallback> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Runs inside the base-constructor call, so a handle of the wrong type throws
			// InvalidCastException before any wrapper is set up around it.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.qualtrics.digital.IQualtricsCallback"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Zeroing after the delete keeps a second Dispose from deleting the same global
			// reference twice.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IQualtricsCallbackInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference, which is valid only for the current native
			// frame, so it is promoted to a global reference and the local one is freed at once.
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate cb_run_Lcom_qualtrics_digital_TargetingResult_;
#pragma warning disable 0169
		static Delegate GetRun_Lcom_qualtrics_digital_TargetingResult_Handler ()
		{
			// The native wrapper delegate is created on the first request and cached, so later
			// requests return the same delegate.
			if (cb_run_Lcom_qualtrics_digital_TargetingResult_ == null)
				cb_run_Lcom_qualtrics_digital_TargetingResult_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Run_Lcom_qualtrics_digital_TargetingResult_);
			return cb_run_Lcom_qualtrics_digital_TargetingResult_;
		}

		static void n_Run_Lcom_qualtrics_digital_TargetingResult_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// DoNotTransfer: the handles belong to the calling Java frame, so the wrappers must
			// not release them.
			global::Com.Qualtrics.Digital.IQualtricsCallback __this = global::Java.Lang.Object.GetObject<global::Com.Qualtrics.Digital.IQualtricsCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Qualtrics.Digital.TargetingResult p0 = global::Java.Lang.Object.GetObject<global::Com.Qualtrics.Digital.TargetingResult> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Run (p0);
		}
#pragma warning restore 0169

		IntPtr id_run_Lcom_qualtrics_digital_TargetingResult_;
		public unsafe void Run (global::Com.Qualtrics.Digital.TargetingResult p0)
		{
			// Zero means the ID has not been looked up yet; it is fetched once per instance from
			// class_ref and reused on every later call.
			if (id_run_Lcom_qualtrics_digital_TargetingResult_ == IntPtr.Zero)
				id_run_Lcom_qualtrics_digital_TargetingResult_ = JNIEnv.GetMethodID (class_ref, "run", "(Lcom/qualtrics/digital/TargetingResult;)V");
			JValue* __args = stackalloc JValue [1];
			// A null result is sent to Java as a zero handle, which JNI passes on as null.
			__args [0] = new JValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_run_Lcom_qualtrics_digital_TargetingResult_, __args);
		}

		internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/qualtrics/digital/IQualtricsCallback", typeof (IQualtricsCallbackInvoker));
	}

	[global::Android.Runtime.Register ("com/qualtrics/digital/IQualtricsInitializationCallback", DoNotGenerateAcw=true)]
	internal class IQualtricsInitializationCallbackInvoker : global::Java.Lang.Object, IQualtricsInitializationCallback {

		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		IntPtr class_ref;

		public static IQualtricsInitializationCallback GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IQualtricsInitializationCallback> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Same check as the targeting invoker, made against the initialization callback
			// interface.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.qualtrics.digital.IQualtricsInitializationCallback"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IQualtricsInitializationCallbackInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate cb_run_Lcom_qualtrics_digital_InitializationResult_;
#pragma warning disable 0169
		static Delegate GetRun_Lcom_qualtrics_digital_InitializationResult_Handler ()
		{
			if (cb_run_Lcom_qualtrics_digital_InitializationResult_ == null)
				cb_run_Lcom_qualtrics_digital_InitializationResult_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Run_Lcom_qualtrics_digital_InitializationResult_);
			return cb_run_Lcom_qualtrics_digital_InitializationResult_;
		}

		static void n_Run_Lcom_qualtrics_digital_InitializationResult_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Qualtrics.Digital.IQualtricsInitializationCallback __this = global::Java.Lang.Object.GetObject<global::Com.Qualtrics.Digital.IQualtricsInitializationCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Qualtrics.Digital.InitializationResult p0 = global::Java.Lang.Object.GetObject<global::Com.Qualtrics.Digital.InitializationResult> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Run (p0);
		}
#pragma warning restore 0169

		IntPtr id_run_Lcom_qualtrics_digital_InitializationResult_;
		public unsafe void Run (global::Com.Qualtrics.Digital.InitializationResult p0)
		{
			if (id_run_Lcom_qualtrics_digital_InitializationResult_ == IntPtr.Zero)
				id_run_Lcom_qualtrics_digital_InitializationResult_ = JNIEnv.GetMethodID (class_ref, "run", "(Lcom/qualtrics/digital/InitializationResult;)V");
			JValue* __args = stackalloc JValue [1];
			// Only the argument's Java type differs from the targeting invoker's Run; the single
			// slot holds the result's handle, or zero for null.
			__args [0] = new JValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_run_Lcom_qualtrics_digital_InitializationResult_, __args);
		}

		internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/qualtrics/digital/IQualtricsInitializationCallback", typeof (IQualtricsInitializationCallbackInvoker));
	}
}
