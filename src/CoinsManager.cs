using UnityEngine;

public class CoinsManager : MonoBehaviour {

	//what this round earned
	public int gold, coin;

	//singleton
	static CoinsManager mInstance;
	public static CoinsManager Instance {
		get {
			return mInstance;
		}
	}

	void Awake()
	{
		Debug.Log ("+++CoinsManager Awake: ");
		mInstance = this;
		DontDestroyOnLoad(gameObject);
	}

	//video watched to the end: show the double reward, then double it
	public void VideoCallBack(int result){
		Debug.Log("+++CoinsManager VideoCallBack: "+result);
		if (result == 1) {
			Adunion4Unity.Instance.ShowVideoRewardDlg (gold, coin);
			gold *= 2;
			coin *= 2;
		}
	}
}
