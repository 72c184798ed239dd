/*
 * Holds a flag set in the scene, read by isYes, and registers itself as mInstance in Awake.
 */
using UnityEngine;

public class AMenu : MonoBehaviour {

	//set in the scene
	public bool yes;

	public static AMenu mInstance;

	void Awake()
	{
		Debug.Log ("+++AMenu Awake: ");
		mInstance = this;
	}

	public bool isYes(){
		return yes;
	}
}
