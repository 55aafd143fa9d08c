/*
 * Runs a loading bar, then advances: LoadingS raises Fillbar toward 1 in 0.01 steps and then loads
 * the next scene in build order.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingScreen : MonoBehaviour {

	public Image Fillbar;
	public float time;
	// Use this for initialization
	void Start()
	{
		StartCoroutine(LoadingS());
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	IEnumerator LoadingS()
	{
		for (float i = 0; i < 1; i = i + 0.01f) 
		{
			Fillbar.fillAmount = i;
			// Roughly 100 waits of time/100 each, so the bar fills in about time seconds.
			yield return new WaitForSeconds(time/100);
		}
		SceneManager.LoadScene (SceneManager.GetActiveScene().buildIndex + 1);
	}
}
