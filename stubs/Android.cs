// Stand-ins for the Android side, under their Java names: the Unity player and its activity, the OffSdk
// ad SDK, the OffPay billing SDK and the SimpleView mask. Each prints one line of what it would show.
using System;
using UnityEngine;
using android.app;
using android.view;
using com.unity3d.player;

namespace android.view {
	public class Window { }
}

namespace android.app {
	public class Activity {
		readonly Window window = new();
		public Window getWindow() => window;
		// One thread here: the runnable runs at once.
		public void runOnUiThread(AndroidJavaRunnable runnable) => runnable();
	}
}

namespace com.unity3d.player {
	public class UnityPlayer {
		public static Activity currentActivity = new();

		public static void UnitySendMessage(string gameObject, string methodName, string message) {
			GameObject.Find(gameObject)?.SendMessage(methodName, message);
		}
	}
}

namespace com.offsdk {
	public class OffSdkApi {
		static string handle;

		static void Show(string what) => Console.WriteLine("OffSdk " + what);

		public static void init(Activity activity) => Show("init");
		public static void setHandleName(Activity activity, string name) => handle = name;
	}
}

namespace com.off.OffPaySdk2 {
	public class OffPayApi {
		static string handle;

		public static void onCreate(Activity activity) => Console.WriteLine("OffPay created");
		public static void setHandleName(string name) => handle = name;
	}
}
