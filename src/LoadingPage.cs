using UnityEngine;
using System.Collections;

public class LoadingPage : MonoBehaviour 
{
	[SerializeField] GameObject LoadingText;

	private float mfTimer = 0;
	private float mfTargetTimer = 0.5f;
	private string loading = "LOADING";

	// Check if Loading leve is Theme screnn for menu screen 
	// OR any Level Scene for Gameplay Hollywood Level screne
	AsyncOperation _loadAsyncScene = null;
	bool mb_isAsyncLoad = false;

	int count = 0;
	// Use this for initialization
	void Start () 
	{
		mb_isAsyncLoad = false;
		float loadingTime = 2;
		if(GlobalVariables.g_sSceneToBeLoaded == "Village_Theme")
		{
			//Theme selection loading
			loadingTime = 0.5f;
		}
		Invoke ("ChangeScene",loadingTime);
	}

	IEnumerator AyncLoadScene()
	{
		_loadAsyncScene = Application.LoadLevelAsync(GlobalVariables.g_sSceneToBeLoaded);
		_loadAsyncScene.allowSceneActivation = false;
		yield return _loadAsyncScene;
	}

	void ChangeScene()
	{
			Application.LoadLevel(GlobalVariables.g_sSceneToBeLoaded);
	}
	
	// Update is called once per frame
	void Update () 
	{
		mfTimer += Time.deltaTime;
		if(mfTimer >= mfTargetTimer)
		{
			loading += ".";
			count++;

			if(count >= 4)
			{
				loading = "LOADING";
				count =0;
			}

			mfTimer = 0;
			LoadingText.guiText.text = loading;

		}


		if(mb_isAsyncLoad)
		{
			Debug.Log (_loadAsyncScene.progress);
			if(_loadAsyncScene!= null && _loadAsyncScene.isDone)
			{
				_loadAsyncScene.allowSceneActivation = true;
			}

		}
			
	}
}
