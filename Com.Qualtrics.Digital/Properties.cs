/*
 * Wraps a Java properties class that has no callable members of its own; it carries only the peer
 * plumbing that maps the Java class to this type and wraps existing Java instances through the
 * handle constructor.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Qualtrics.Digital
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.qualtrics.digital']/class[@name='Properties']"
	[global::Android.Runtime.Register ("com/qualtrics/digital/Properties", DoNotGenerateAcw=true)]
	public class Properties : global::Java.Lang.Object {
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/qualtrics/digital/Properties", typeof (Properties));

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
		/// Takes an existing Java handle; transfer says whether the wrapper owns the reference.
		/// </summary>
		protected Properties (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
