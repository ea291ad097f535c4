/*
 * Wraps a Java initialization result object so managed code can read it. Each property or method
 * looks up its Java method by name and signature through the shared peer-member table, then
 * invokes it on this object's handle. Message turns the returned Java string into a .NET string,
 * and Passed returns the Java boolean as it is. Instances are built around existing Java objects
 * through the handle constructor, not created here.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Qualtrics.Digital
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.qualtrics.digital']/class[@name='InitializationResult']"
	[global::Android.Runtime.Register ("com/qualtrics/digital/InitializationResult", DoNotGenerateAcw=true)]
	public class InitializationResult : global::Java.Lang.Object {
		/// <summary>
		/// One table per Java class ties the JNI class name to this managed type; class_ref,
		/// JniPeerMembers and the threshold overrides all read from it.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/qualtrics/digital/InitializationResult", typeof (InitializationResult));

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

		protected InitializationResult (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.qualtrics.digital']/class[@name='InitializationResult']/method[@name='getMessage' and count(parameter)=0]"
		public virtual unsafe string Message {
			[Register ("getMessage", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getMessage.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// TransferLocalRef hands the local reference from the call over to the
					// conversion, which releases it once the text is copied.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.qualtrics.digital']/class[@name='InitializationResult']/method[@name='passed' and count(parameter)=0]"
		[Register ("passed", "()Z", "")]
		public virtual unsafe bool Passed ()
		{
			const string __id = "passed.()Z";
			try {
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			} finally {
			}
		}
	}
}
