/*
 * Runs the decorating and drinking scene. Panel buttons put prefab copies from the cup, cake, ice
 * cream, face and topping arrays into the scene by 1-based number, and NextBtn steps through the
 * panels. The final step removes dragging from the decorations, adds EatScript and FinalScene to
 * the background and turns the tagged cup into a hold button; while it is held, Update shrinks the
 * coffee layer.
 */
using UnityEngine;
using DG.Tweening;

public class Scene4 : MonoBehaviour 
{

	public GameObject[] toppings;
	public GameObject[] Face;
	public GameObject[] Cups;
	public GameObject[] Cake;
	public GameObject[] IceCream;
	/// <summary>
	/// Each holds the latest copy of its kind; Cup starts as the scene's Cup1 object so the first
	/// choice replaces it.
	/// </summary>
	private GameObject Cup,CupFace,CupCake,CupToping,CupIceCream;
	private bool cupDrink;
	public GameObject[] Panels;
	private float drink;
	// Use this for initialization
	void Start () 
	{
		Cup = GameObject.Find ("Cup1");
		drink = 1;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (cupDrink) 
		{
			// Drops 0.002 per frame, so a full cup empties after 500 held frames, about 8 s at 60
			// fps; scale stops updating once drink is no longer positive.
			drink = drink - 0.002f;
			if (drink > 0) 
			{
				GameObject.Find ("CoffeeLayer").transform.localScale = new Vector2 (drink, drink);
			}
		}
	}
	public void CupsBtn(int num)
	{
		if (Cup == null) {
			// num is 1-based: num 1 copies Cups[0].
			Cup = (GameObject)Instantiate (Cups [num - 1]);
		} else 
		{
			// Any earlier cup is destroyed first, so only one exists at a time.
			Destroy (Cup.gameObject);
			Cup = (GameObject)Instantiate (Cups [num - 1]);
		}
		GameObject.Find ("Next").transform.DOLocalMoveX(2.2f,1).SetEase(Ease.OutBounce);
		GameObject.Find ("ButtonSound").GetComponent<AudioSource> ().Play ();
	}
	public void CakeBtn(int num)
	{
		if (CupCake == null) {
			CupCake = (GameObject)Instantiate (Cake [num - 1]);
		} else 
		{
			Destroy (CupCake.gameObject);
			CupCake = (GameObject)Instantiate (Cake [num - 1]);
		}
		// Parenting under ToppingSet lets the finishing step find it among that object's children.
		CupCake.transform.SetParent (GameObject.Find ("ToppingSet").transform);
		GameObject.Find ("Next").transform.DOLocalMoveX(2.2f,1).SetEase(Ease.OutBounce);
		GameObject.Find ("ButtonSound").GetComponent<AudioSource> ().Play ();
	}
	public void ToppingsBtn(int num)
	{
		// Toppings are not replaced: each press adds another copy, and CupToping keeps only the
		// last.
		CupToping = (GameObject)Instantiate (toppings [num - 1]);
		CupToping.transform.SetParent (GameObject.Find ("ToppingSet").transform);
		GameObject.Find ("Next").transform.DOLocalMoveX(2.2f,1).SetEase(Ease.OutBounce);
		GameObject.Find ("ButtonSound").GetComponent<AudioSource> ().Play ();
	}
	public void IceCreamBtn(int num)
	{
		if (CupIceCream == null) {
			CupIceCream = (GameObject)Instantiate (IceCream [num - 1]);
		} else {
			Destroy (CupIceCream.gameObject);
			CupIceCream = (GameObject)Instantiate (IceCream [num - 1]);
		}
		CupIceCream.transform.SetParent (GameObject.Find ("ToppingSet").transform);
		GameObject.Find ("Next").transform.DOLocalMoveX(2.2f,1).SetEase(Ease.OutBounce);
		GameObject.Find ("ButtonSound").GetComponent<AudioSource> ().Play ();
	}
	public void FaceBtn(int num)
	{
		if (CupFace == null) {
			CupFace = (GameObject)Instantiate (Face [num - 1]);
		} else 
		{
			Destroy (CupFace.gameObject);
			CupFace = (GameObject)Instantiate (Face [num - 1]);
		}
		GameObject.Find ("Next").transform.DOLocalMoveX(2.2f,1).SetEase(Ease.OutBounce);
		GameObject.Find ("ButtonSound").GetComponent<AudioSource> ().Play ();
	}
	void NextBtn(int num)
	{
		// Numbers 1 to 5 show Panels[num - 1]; 6 or above finishes decorating.
		if (num < 6) 
		{
			for (int i = 0; i < Panels.Length; i++) 
			{
				Panels [i].SetActive (false);
			}
			Panels [num - 1].SetActive (true);
			// Storing num + 1 gives the Next button the number of the following step.
			GameObject.Find ("Next").GetComponent<tk2dButton> ().itemNumber =num + 1;
			GameObject.Find ("Next").transform.DOLocalMoveX (12.2f, 1).SetEase (Ease.OutBounce);
		} else 
		{
			Debug.Log ("Complete");
			GameObject.Find ("Next").transform.DOLocalMoveX (12.2f, 1).SetEase (Ease.OutBounce);
			GameObject.Find ("TapToEat").transform.DOLocalMoveX (0f, 1).SetEase (Ease.OutBounce);
			Panels [4].SetActive (false);
			GameObject.Find ("ButtonSets").transform.DOLocalMoveY (0, 1).SetEase (Ease.OutBounce).SetDelay (5);
			// Only the Drag and BoxCollider components are removed, not children, so childCount
			// and the indexes stay the same through the loop.
			for (int i = 0; i < GameObject.Find ("ToppingSet").transform.childCount; i++) 
			{
				Destroy(GameObject.Find ("ToppingSet").transform.GetChild(i).gameObject.GetComponent<Drag>());
				Destroy(GameObject.Find ("ToppingSet").transform.GetChild(i).gameObject.GetComponent<BoxCollider>());
			}
			GameObject.Find ("Bg").AddComponent<EatScript> ();
			GameObject.Find ("Bg").AddComponent<FinalScene> ();
			GameObject.FindGameObjectWithTag("Cup").AddComponent<tk2dButton>().targetObject = GameObject.Find ("Scene4");
			GameObject.FindGameObjectWithTag ("Cup").GetComponent<tk2dButton> ().ActionDown = "CupDrinkDown";
			GameObject.FindGameObjectWithTag ("Cup").GetComponent<tk2dButton> ().ActionUp = "CupDrinkUp";
			GameObject.FindGameObjectWithTag ("Cup").GetComponent<tk2dButton> ().targetScale = 1;
			ADScript.Instance.ShowIntestitial ();
		}
	}
	void CupDrinkDown()
	{
		cupDrink = true;
		GameObject.Find ("Drinkdown").GetComponent<AudioSource> ().Play ();
	}
	void CupDrinkUp ()
	{
		cupDrink = false;
		GameObject.Find ("Drinkup").GetComponent<AudioSource> ().Play ();
		GameObject.Find ("Drinkdown").GetComponent<AudioSource> ().Stop ();
	}
}
