using UnityEngine;


public class MenuScript : MonoBehaviour {
	
	public static bool vol = true;
	public GameObject sound;
	// Use this for initialization
	void Awake () {
		// Pause, success and failure screens leave timeScale at 0 when returning here, so restore
		// it.
		Time.timeScale = 1;

	}
	void Start () {
		sound.SetActive (true);
	}
	
	// Update is called once per frame
	void Update () {
		Debug.Log(PlayerPrefs.GetInt ("quality"));
		if(vol== false)
		{
			sound.SetActive (false);
		}
		else
		{
			sound.SetActive (true);
		}
	}
	void OnGUI()
	{

	}

}
