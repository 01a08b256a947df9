// Stand-in for Unity's Android Java bridge (AndroidJavaClass, AndroidJavaObject, AndroidJavaRunnable):
// no device here. Only the calls ToastMessageShower makes: a toast prints "[toast] text", and the
// share chooser prints "[share] subject | text".
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public delegate void AndroidJavaRunnable ();

	public class AndroidJavaObject {
		protected readonly string className;
		internal readonly Dictionary<string, object> extras = new Dictionary<string, object> ();
		internal string text;

		public AndroidJavaObject (string className, params object[] args) {
			this.className = className;
			if (args.Length > 0) {
				text = args [0] as string;
			}
		}

		public void Call (string methodName, params object[] args) {
			if (methodName == "runOnUiThread") {
				((AndroidJavaRunnable)args [0]) ();
			} else if (methodName == "show") {
				Engine.Print ("[toast] " + text);
			} else if (methodName == "startActivity") {
				AndroidJavaObject intent = (AndroidJavaObject)((AndroidJavaObject)args [0]).extras ["android.intent.extra.INTENT"];
				Engine.Print ("[share] " + intent.extras ["android.intent.extra.SUBJECT"] + " | " + intent.extras ["android.intent.extra.TEXT"]);
			} else {
				throw new NotSupportedException (className + "." + methodName);
			}
		}

		public T Call<T> (string methodName, params object[] args) {
			if (methodName == "getApplicationContext") {
				return (T)(object)new AndroidJavaObject ("android.content.Context");
			} else if (methodName == "putExtra") {
				extras [(string)args [0]] = args [1];
			} else if (methodName != "setAction" && methodName != "setType") {
				throw new NotSupportedException (className + "." + methodName);
			}
			return (T)(object)this;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass (string className) : base (className) {
		}

		public T GetStatic<T> (string fieldName) {
			switch (fieldName) {
			case "currentActivity":
				return (T)(object)new AndroidJavaObject ("android.app.Activity");
			case "LENGTH_SHORT":
				return (T)(object)0;
			case "ACTION_SEND":
				return (T)(object)"android.intent.action.SEND";
			}
			throw new NotSupportedException (className + "." + fieldName);
		}

		public T CallStatic<T> (string methodName, params object[] args) {
			if (methodName == "makeText") {
				return (T)(object)new AndroidJavaObject ("android.widget.Toast", ((AndroidJavaObject)args [1]).text);
			} else if (methodName == "createChooser") {
				AndroidJavaObject chooser = new AndroidJavaObject ("android.content.Intent");
				chooser.extras ["android.intent.extra.INTENT"] = args [0];
				chooser.extras ["android.intent.extra.TITLE"] = args [1];
				return (T)(object)chooser;
			}
			throw new NotSupportedException (className + "." + methodName);
		}
	}
}
