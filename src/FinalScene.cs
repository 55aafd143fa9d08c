/*
 * Escape loads the previous level, AddMask copies the DepthMask object to points inside a fixed
 * rectangle, and Home, Replay and Rate load level 0, load level 1 or open an app store page.
 */
using UnityEngine;
using DG.Tweening;

public class FinalScene : MonoBehaviour 
{
	private GameObject myObject;
	// Use this for initialization
	void Start () 
	{
		myObject =	new GameObject();
	}
	
	// Update is called once per frame
	void Update () 
	{
	if (Input.GetKey(KeyCode.Escape))
		Application.LoadLevel (Application.loadedLevel - 1);
		}
	public void AddMask(float x,float y)
	{
		Debug.Log ("Rect Start");
		// Strict bounds: a point on an edge, such as x = 2.76, gets no mask.
		if (x < 2.76f && x > -2.76f && y < 2.4f && y > -3.75f) 
		{
			Instantiate (GameObject.Find ("DepthMask"), new Vector3 (x, y, 0), Quaternion.identity);
			Debug.Log ("In To The Rect Start");
		}
	Debug.Log ("Rect End");
	}
	void Home()
	{
		Application.LoadLevel (0);
		}
	void Replay()
	{
		Application.LoadLevel (1);
		}
	void Rate()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.minolin.coffee.maker");
	}
}
