/*
 * Loads the "Main" scene asynchronously on start and waits until it finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameInit : MonoBehaviour {

	AsyncOperation async;

	IEnumerator Start(){


		async = Application.LoadLevelAsync("Main");
		Debug.Log(async.progress);
		yield return async;
	}

}
