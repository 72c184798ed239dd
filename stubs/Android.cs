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
		static int[] icon; // the shown video icon: x, y, width, height

		static void Show(string what) => Console.WriteLine("OffSdk " + what);

		public static void init(Activity activity) => Show("init");
		public static void setHandleName(Activity activity, string name) => Show("answers to " + (handle = name));
		public static void showBanner(Activity activity, string position) => Show("banner " + position);
		public static void closeBannerAd(Activity activity) => Show("banner closed");
		public static void showFullAd(Activity activity, string type) => Show("full-screen ad " + type);
		public static void MoreGame(Activity activity, string what) => Show("more games");
		public static void showExitDialog(Activity activity, string msg) => Show("exit dialog: " + msg);
		public static void showAlertDialog(string msg) => Show("alert dialog: " + msg);

		// Watched to the end.
		public static void showVideo(Activity activity, string type) {
			Show("video " + type);
			UnityPlayer.UnitySendMessage(handle, "handleResult", "1");
		}

		public static void showVideoIcon(string imgName, string position, int x, int y, int w, int h, bool animation) {
			icon = new[] { x, y, w, h };
			Show($"video icon {imgName} at {x},{y} size {w}x{h}");
		}

		public static void hiddenVideoIcon() {
			icon = null;
			Show("video icon hidden");
		}

		public static bool checkVideoIconClick(float x, float y) =>
			icon != null && x >= icon[0] && x < icon[0] + icon[2] && y >= icon[1] && y < icon[1] + icon[3];
	}
}

namespace com.off.OffPaySdk2 {
	public class OffPayApi {
		// Only a test's own call sets it; billing answers unpaid otherwise.
		public static bool paid;
		static string handle;

		public static void onCreate(Activity activity) => Console.WriteLine("OffPay created");
		public static void setHandleName(string name) => Console.WriteLine("OffPay answers to " + (handle = name));
		public static void doCharge(int payid) => doCharge(payid, "");

		public static void doCharge(int payid, string payStr) {
			Console.WriteLine("OffPay charge " + payid + (paid ? " paid" : " unpaid"));
			UnityPlayer.UnitySendMessage(handle, "handleResult", (paid ? "1," : "0,") + payid + "," + payStr);
		}
	}
}

namespace com.lt.simpleimage {
	public class SimpleView {
		public SimpleView(Activity activity) { }
		public void Show(Window window) => Console.WriteLine("SimpleView mask shown");
		public void Hide(Window window) => Console.WriteLine("SimpleView mask hidden");
	}
}
