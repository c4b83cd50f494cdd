// Stand-in for the Android Java bridge: no device here. It keeps what each Java object is given and hands
// what startActivity receives to the host.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		protected readonly string className;
		readonly List<string> calls = new List<string>();

		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		public T Call<T>(string methodName, params object[] args) where T : class
		{
			calls.Add(methodName + "(" + string.Join(", ", args) + ")");
			// Returns this object cast to T (null when it is not a T) and records the call,
			// whereas Unity returns the Java method's result.
			return this as T;
		}

		public void Call(string methodName, params object[] args)
		{
			if (methodName == "startActivity") EngineHost.IntentStarted(args[0].ToString());
			else Call<object>(methodName, args);
		}

		public override string ToString() => className + " " + string.Join(" ", calls);
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		static readonly Dictionary<string, object> statics = new Dictionary<string, object>
		{
			{ "android.content.Intent.ACTION_SEND", "android.intent.action.SEND" },
			{ "android.content.Intent.EXTRA_SUBJECT", "android.intent.extra.SUBJECT" },
			{ "android.content.Intent.EXTRA_TEXT", "android.intent.extra.TEXT" },
		};

		public AndroidJavaClass(string className) : base(className) { }

		public T GetStatic<T>(string fieldName) => fieldName == "currentActivity"
			? (T)(object)new AndroidJavaObject("android.app.Activity")
			: (T)statics[className + "." + fieldName];
	}
}
