/*
 * Wraps static Android Java ad and payment classes behind a lazily created singleton. The first
 * access initializes both classes with the current activity and creates two persistent callback
 * GameObjects whose names are handed to the Java side. Banner and full-screen ads are skipped once
 * the NoAds preference is set, which AdPayCallback writes after a qualifying payment. Mask view
 * work is posted to the Android UI thread, and several icon and delay methods forward to the
 * AdVedioCallBack singleton.
 */
using UnityEngine;

public class Adunion4Unity
{
	private readonly string AndroidAdClassName = "com.offsdk.OffSdkApi";
	private readonly string UnityPlayerName = "com.unity3d.player.UnityPlayer";
	private readonly string AndroidPayClassName = "com.off.OffPaySdk2.OffPayApi";
	
	private static Adunion4Unity mInstance;
	
	private AndroidJavaClass mAndroidAdClass;
	private AndroidJavaClass mAndroidPayClass;
	private AndroidJavaObject mMaskView;
	private AndroidJavaObject mActivity;
	private AndroidJavaObject mWindow;
	
	private bool isShowMask;
	private bool isShowVideoIcon;
	
	/// <summary>
	/// The first read runs Init, so it performs all Java setup and creates the callback objects;
	/// later reads return the same instance.
	/// </summary>
	public static Adunion4Unity Instance {
		get {
			if (mInstance == null) {
				mInstance = new Adunion4Unity ();
				mInstance.Init ();
			}
			return mInstance;
		}
	}
	
	private void Init ()
	{
		if (mAndroidAdClass == null)
			mAndroidAdClass = new AndroidJavaClass (AndroidAdClassName);
		if (mAndroidPayClass == null)
			mAndroidPayClass = new AndroidJavaClass (AndroidPayClassName);
		
		if (mActivity == null) {
			// The using block disposes only the UnityPlayer class handle; the activity it returned
			// stays in mActivity.
			using (AndroidJavaClass jc = new AndroidJavaClass (UnityPlayerName)) {
				mActivity = jc.GetStatic<AndroidJavaObject> ("currentActivity");
			}
		}
		
		if (mAndroidAdClass != null && mActivity != null)
			mAndroidAdClass.CallStatic ("init", mActivity);
		if (mAndroidPayClass != null && mActivity != null)
			mAndroidPayClass.CallStatic ("onCreate", new object[]{mActivity});
		if (mWindow == null && mActivity != null)
			mWindow = mActivity.Call<AndroidJavaObject> ("getWindow");
		
		// Each callback object's name is the string given to a setHandleName call, so the name and
		// the attached component must stay paired. AddComponent runs AdPayCallback.Awake, which
		// fills AdPayCallback.Instance.
		GameObject callback = new GameObject ();
		callback.name = "AdVedioCallBack";
		SetHandleName (callback.name);
		callback.AddComponent<AdVedioCallBack> ();
		
		GameObject callback_pay = new GameObject ();
		callback_pay.name = "PayCallback";
		if (mAndroidPayClass != null)
			mAndroidPayClass.CallStatic ("setHandleName", callback_pay.name);
		callback_pay.AddComponent<AdPayCallback> ();
		
	}
	
	private void SetHandleName (string name)
	{
		// The ad class's setHandleName takes the activity plus the name, while the pay class's
		// takes only the name.
		mAndroidAdClass.CallStatic ("setHandleName", new object[]{mActivity,name});
	}
	
	/*
	 * 显示横幅广告
	 */
	public void ShowBanner (string position)
	{
		// NoAds defaults to 0, so banners show until CheckADFree stores 1.
		if (PlayerPrefs.GetInt ("NoAds", 0) == 0) {
			Debug.Log ("+++ ShowBanner: " + position);
			mAndroidAdClass.CallStatic ("showBanner", new object[]{mActivity,position});
		}
	
	}
	
	/*
	 * 关闭横幅广告
	 */
	public void CloseBanner ()
	{
		Debug.Log ("+++ CloseBanner ");
		mAndroidAdClass.CallStatic ("closeBannerAd", new object[]{ mActivity});
	}
	
	/** 全屏广告
	 */
	public void ShowFullScreenAd (string type)
	{
		// Two gates apply in order: isYes returning true suppresses the ad, then the NoAds
		// preference does.
		if(AMenu.mInstance.isYes()){
			return;
		}
		if (PlayerPrefs.GetInt ("NoAds", 0) == 0) {
			Debug.Log ("+++ ShowFullScreenAd: " + type);
			mAndroidAdClass.CallStatic ("showFullAd", new object[]{ mActivity,type});
		}
	}
	
	/** 视频广告
	 */
	public void ShowVideoAd (string type)
	{
		// Unlike banner and full-screen ads, video ignores NoAds.
		Debug.Log ("+++ ShowVideoAd: " + type);
		mAndroidAdClass.CallStatic ("showVideo", new object[]{mActivity,type});
	}
	
	public void MoreGame ()
	{
		mAndroidAdClass.CallStatic ("MoreGame", new object[]{mActivity,"moregame"});
	}
	
	/**
	 *  退出游戏对话框
	 */
	public void ExitGame ()
	{
		// The exit path first requests full-screen ad type "13", which still passes through both
		// gates, then opens the exit dialog.
		ShowFullScreenAd ("13");
		if (mAndroidAdClass != null) {
			Debug.Log ("+++ ExitGame: ");
			mAndroidAdClass.CallStatic ("showExitDialog", new object[]{ mActivity,"Are you sure exit game?"});
		}
	}
	
	/*
	 * 全屏水印遮盖广告
	 */
	public void ShowMaskLogo ()
	{
		// The flag stops repeated calls from posting more Show runnables; it flips at once on the
		// Unity thread, before the runnable runs.
		if (!isShowMask) {
			isShowMask = true;
			mActivity.Call ("runOnUiThread", new AndroidJavaRunnable (ShowMask));
		}
	}
	
	/// <summary>
	/// Runs on the Android UI thread; the SimpleView is built once with the activity, reused, and
	/// shown on the window fetched in Init.
	/// </summary>
	private void ShowMask ()
	{
		if (mMaskView == null)
			mMaskView = new AndroidJavaObject ("com.lt.simpleimage.SimpleView", mActivity);
		if (mMaskView != null)
			mMaskView.Call ("Show", mWindow);
	}
	
	private void HideMask ()
	{
		// Creates the view when needed, so a hide still has an instance to call even if ShowMask
		// never ran.
		if (mMaskView == null) {
			mMaskView = new AndroidJavaObject ("com.lt.simpleimage.SimpleView", mActivity);
		}
		if (mMaskView != null)
			mMaskView.Call ("Hide", mWindow);
	}
	
	/*
	 * 取消遮盖广告
	 */
	public void CloseMaskLogo ()
	{
		if (isShowMask) {
			isShowMask = false;
			mActivity.Call ("runOnUiThread", new AndroidJavaRunnable (HideMask));
		}
	}
	
	/*
	 * 弹出提示框 
	 */
	public void Toast (string msg)
	{
		Debug.Log ("+++ Show Toast:" + msg);
		mAndroidAdClass.CallStatic ("showAlertDialog", msg);
	}
	
	/*
	 * 调用支付通道（OffPaySDK）
	 */
	public void Pay (int payid)
	{
		// Both Pay overloads check mAndroidPayClass for null, unlike most ad calls here.
		if (mAndroidPayClass != null) {
			Debug.Log ("+++ pay id: " + payid);
			mAndroidPayClass.CallStatic ("doCharge", payid);
		}
	}
	
	/*
	 * 调用支付通道（OffPaySDK）,可带参数
	 */
	public void Pay (int payid, string payStr)
	{
		if (mAndroidPayClass != null) {
			Debug.Log ("+++ pay id: " + payid);
			Debug.Log ("+++ pay Str: " + payStr);
			mAndroidPayClass.CallStatic ("doCharge", payid, payStr);
		}
	}
	
	
	public void ShowVideoRewardDlg (int gold, int coin)
	{
		// Both amounts are doubled before display; for example, gold 50 and coin 3 show "Gold:
		// 100, Cash: 6".
		Toast (string.Format ("Congratulations! Get a double rewards, Gold: {0}, Cash: {1}", gold * 2, coin * 2));
	}
	
	public void ShowVideoRewardDlg (int coin, bool ifCoin)
	{
		// ifCoin only picks the label; the same number appears either way.
		if (ifCoin) {
			Toast (string.Format ("Congratulations! Get rewards, Coin: {0}", coin));
		} else {
			Toast (string.Format ("Congratulations! Get rewards, Gold: {0}", coin)); 
		}
	}
	
	/*
	 * 显示宝箱领取后的提示
	 */
	public void ShowVideoRewardDlg ()
	{
		Toast (string.Format ("Congratulations! Get rewards, Gold: {0}", 100)); 
	}
	
	/*
	 *  动态抖动的icon
	 *  
	 *  x_offset:右偏移量
	 *
	 *	y_offset:下偏移量
	 *
	 *  width: 点击范围（width）
	 *   
	 *  height：点击范围（height）
	 */
	public void ShowVideoIcon (string imgName, string position, int x, int y, int w, int h, bool animation)
	{
		// The flag set here gates CheckInVideoIconArea; the position and size arguments go to Java
		// unchanged.
		isShowVideoIcon = true;
		mAndroidAdClass.CallStatic ("showVideoIcon", new object[]{imgName, position, x, y, w, h, animation});
	}
	
	/*
	 * 隐藏icon
	 */
	public void HiddenVideoIcon ()
	{
		// Clears the flag and calls AdVedioCallBack's CancelIcon before hiding the Java icon.
		isShowVideoIcon = false;
		AdVedioCallBack.Instance.CancelIcon ();
		mAndroidAdClass.CallStatic ("hiddenVideoIcon");
	}
	
	/*
	 * 显示icon
	 */
	public void ShowVideoIcon ()
	{
		// The three parameterless variants differ only in the argument 1, 2 or 3 they pass to
		// ShowVideoIconDelay.
		AdVedioCallBack.Instance.ShowVideoIconDelay(1);
	}
	
	/*
	 * 显示icon
	 */
	public void ShowVideoIcon2 ()
	{
		AdVedioCallBack.Instance.ShowVideoIconDelay(2);
	}
	
	/*
	 * 显示icon
	 */
	public void ShowVideoIcon3 ()
	{
		AdVedioCallBack.Instance.ShowVideoIconDelay(3);
	}
	
	/*
	 * 判断是否点击icon了
	 */
	public bool CheckInVideoIconArea ()
	{
		if (!isShowVideoIcon)
			return false;
		// Only the first touch in its Began phase is tested, so a held finger yields true at most
		// once. The coordinates are Unity screen pixels with a bottom-left origin, passed
		// unchanged to the Java hit test.
		if (Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Began) {
			float x = Input.GetTouch (0).position.x;
			float y = Input.GetTouch (0).position.y;
			
			bool flag = mAndroidAdClass.CallStatic<bool> ("checkVideoIconClick", new object[]{x, y});
			Debug.Log ("+++ CheckInVideoIconArea : x: " + x + " y: " + y + "flag: " + flag);
			return flag;
		}		
		return false;
	}
	
	/*
	 * 显示延迟全屏广告
	 */
	public void ShowDelayFullScreen (string adNumber)
	{
		AdVedioCallBack.Instance.ShowDelayFullScreen(adNumber);
		// After the delayed ad is scheduled, type "12" also calls the parameterless ShowVideoIcon,
		// which uses delay argument 1.
		if (adNumber.Equals ("12")) {
			Debug.Log ("+++ show icon!!!");
			ShowVideoIcon ();
		}
	}
	
	
	/*
	 * 取消暂停广告
	 */
	public void CancelPauseAd ()
	{
		AdVedioCallBack.Instance.CancelPauseAd ();
	}
}
