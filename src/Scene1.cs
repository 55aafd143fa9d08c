/*
 * Drives the title scene: on start it scales Play and Rate up to full size with a bounce, Play
 * after a one-second delay, sets both box colliders to unit size, and starts the BGSound source
 * only if it is idle. Escape quits; PlayBtn loads the next scene in build order, while RateBtn and
 * Policy open external pages.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Scene1 : MonoBehaviour 
{

	public string AndroidMoreURL;
	public string IOSMoreURL;
	private string[] lines;


	// Use this for initialization
	void Start () 
	{
		GameObject.Find ("Play").transform.DOScale (Vector3.one, 1).SetEase (Ease.InBounce).SetDelay(1);
		GameObject.Find ("Rate").transform.DOScale (Vector3.one,1).SetEase (Ease.InBounce);
		GameObject.Find("Play").GetComponent<BoxCollider> ().size = Vector3.one;
		GameObject.Find("Rate").GetComponent<BoxCollider> ().size = Vector3.one;
		if (!GameObject.Find ("BGSound").GetComponent<AudioSource> ().isPlaying) 
		{
			GameObject.Find ("BGSound").GetComponent<AudioSource> ().Play ();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKey(KeyCode.Escape))
			Application.Quit();
	}

	void PlayBtn()
	{
		SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex + 1);
	}
	void RateBtn()
	{
		Application.OpenURL(AndroidMoreURL);
	}
	public void Policy()
	{
		Application.OpenURL ("https://policy.example/privcy-policy/");
	}
}
