/*
 * Wraps a Java broadcast receiver class and its nested IntentKeys class so managed code can create
 * them and call them through JNI. The public constructors build the Java object in two steps,
 * start then finish, unless a Java handle is already attached. OnReceive forwards the managed call
 * to the Java implementation. Both classes are sealed, so no method here has a handler for managed
 * overrides.
 */
using System;

using Android.Runtime;
using Java.Interop;

using SerializableAttribute = System.SerializableAttribute;
namespace Com.Qualtrics.Digital
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.qualtrics.digital']/class[@name='QualtricsNotificationManager']"
	[global::Android.Runtime.Register ("com/qualtrics/digital/QualtricsNotificationManager", DoNotGenerateAcw=true)]
	public sealed class QualtricsNotificationManager : global::Android.Content.BroadcastReceiver {
		/// <summary>
		/// Class and method ID table for the receiver; the nested class keeps its own, keyed by the
		/// $-separated inner class name.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/qualtrics/digital/QualtricsNotificationManager", typeof (QualtricsNotificationManager));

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

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java receiver handle; it is only needed when the runtime surfaces a
		/// Java object of this type, hence internal.
		/// </summary>
		internal QualtricsNotificationManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.qualtrics.digital']/class[@name='QualtricsNotificationManager']/constructor[@name='QualtricsNotificationManager' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe QualtricsNotificationManager () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// When the Java side created the object and the runtime is now building its managed
			// peer, the handle is already set and no second Java object is made.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// StartCreateInstance allocates the Java object for GetType(), SetHandle makes
				// this wrapper own its reference, and FinishCreateInstance then runs the ()V
				// constructor on it.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.qualtrics.digital']/class[@name='QualtricsNotificationManager']/method[@name='onReceive' and count(parameter)=2 and parameter[1]/@type='android.content.Context' and parameter[2]/@type='android.content.Intent']"
		[global::Android.Runtime.Register ("onReceive", "(Landroid/content/Context;Landroid/content/Intent;)V", "")]
		public override unsafe void OnReceive (global::Android.Content.Context context, global::Android.Content.Intent intent)
		{
			const string __id = "onReceive.(Landroid/content/Context;Landroid/content/Intent;)V";
		
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue ((intent == null) ? IntPtr.Zero : ((global::Java.Lang.Object) intent).Handle);
				// onReceive is declared abstract in BroadcastReceiver, hence the abstract
				// invocation, which dispatches to the Java implementation in the bound class.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Context and intent stay alive until the Java handler returns.
				GC.KeepAlive (context);
				GC.KeepAlive (intent);
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.qualtrics.digital']/class[@name='QualtricsNotificationManager.IntentKeys']"
		[global::Android.Runtime.Register ("com/qualtrics/digital/QualtricsNotificationManager$IntentKeys", DoNotGenerateAcw=true)]
		public sealed class IntentKeys : global::Java.Lang.Object {
			internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/qualtrics/digital/QualtricsNotificationManager$IntentKeys", typeof (IntentKeys));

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

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			internal IntentKeys (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			/// <summary>
			/// IntentKeys is an inner, non-static Java class, so its constructor takes the outer
			/// receiver as its first argument, shown in the signature and passed here as __self.
			/// </summary>
			[global::Android.Runtime.Register (".ctor", "(Lcom/qualtrics/digital/QualtricsNotificationManager;)V", "")]
			public unsafe IntentKeys (global::Com.Qualtrics.Digital.QualtricsNotificationManager __self) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				const string __id = "(Lcom/qualtrics/digital/QualtricsNotificationManager;)V";
				if (Handle != IntPtr.Zero)
					return;

				try {
					var __args = stackalloc JniArgumentValue [1];
					// A null __self is passed to Java as null.
					__args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
					var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					// Keeps the outer receiver's managed peer alive until the Java constructor has
					// finished.
					GC.KeepAlive (__self);
				}
			}
		}
	}
}
