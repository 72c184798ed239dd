/*
 * Receives payment results as comma-separated strings, records an ad-free purchase in PlayerPrefs
 * and passes the result once to whichever callbacks are registered.
 */
using UnityEngine;

public class AdPayCallback : MonoBehaviour {

	private System.Action<string> callback_Str;
	private System.Action<int> callback_Int;
	
	//单态  
	static AdPayCallback mInstance;  
	public static AdPayCallback Instance {
		get {  
			return mInstance;  
		}  
	}  

	// Use this for initialization
	void Awake()  
	{       
		Debug.Log ("+++AdPayCallback Awake: ");
		mInstance = this;
		//物体不消失  
		DontDestroyOnLoad(gameObject);  
	}
	
	/// <summary>
	/// A result counts only when it has at least three fields and the first is "1". For example,
	/// "1,6,x" sets NoAds and passes 6 and "x" to the callbacks. int.Parse throws on a non-numeric
	/// second field.
	/// </summary>
	public void handleResult(string result){
		Debug.Log("+++AdPayCallback handleResult: "+result);
		if (!string.IsNullOrEmpty (result)) {
		
			string[] s = result.Split(',');
			
			if(s.Length >= 3 && s[0].Equals("1")){
				Debug.Log("+++AdPayCallback payid : "+s[1]);
				Debug.Log("+++AdPayCallback payStr : "+s[2]);
				int payid = int.Parse(s[1]);
				CheckADFree(payid);
				if (callback_Int != null || callback_Str != null) {
					if (callback_Int != null)
						callback_Int(payid);
					if (callback_Str != null)
						callback_Str(s[2]);
					// Clearing both makes each registration fire at most once, so SetCallback must
					// be called again before each new payment.
					callback_Int = null;
					callback_Str = null;
				}
			}
		}
	}

	public void SetCallback(System.Action<string> action){
		callback_Str = action;
	}
	public void SetCallback(System.Action<int> action){
		callback_Int = action;
	}
	
	/// <summary>
	/// Pay ids 6 and 7 store NoAds=1, which Adunion4Unity reads before showing banner and
	/// full-screen ads.
	/// </summary>
	public void CheckADFree(int payID){
		if (payID == 6 || payID == 7) {
			PlayerPrefs.SetInt ("NoAds", 1);
		}
	}
}
