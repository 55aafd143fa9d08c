using UnityEngine;

/// <summary>
/// Added to the background beside FinalScene when decorating ends: each tap takes a bite at the
/// tapped point.
/// </summary>
public class EatScript : MonoBehaviour 
{
	// Update is called once per frame
	void Update () 
	{
		if (Input.GetMouseButtonDown (0)) 
		{
			Vector3 point = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			GetComponent<FinalScene> ().AddMask (point.x, point.y);
		}
	}
}
