/*
 * Plays the bean-grinding step as a chain of tweens whose OnComplete callbacks call the next
 * method. Two spoon trips carry beans from a bag into the jug, with countBeanSpoon picking the bag
 * and blend layer; after the second trip the blender button is armed, grinding fades in the mix,
 * and the blender pours the powder into the bowl before Next appears. SpoonInBag, SpoonInJug and
 * BlendermixPutInBowl start each stretch, and GameManager.Instance.JugActive follows the camera
 * between the bag and jug views.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class Scene2 : MonoBehaviour 
{
	/// <summary>
	/// Counts spoon trips started by SpoonInBag: 1 on the first, 2 on the second; later steps use
	/// it to pick the bag, the Blend layer and whether to repeat.
	/// </summary>
	private int countBeanSpoon;
	// Use this for initialization
	void Start () 
	{
		GameObject.Find("Spoon").transform.DOLocalMoveX(1.776081f, 1).SetEase(Ease.OutBack);
		countBeanSpoon = 0;
		GameManager.Instance.JugActive = false;
		ADScript.Instance.ShowChartbost ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void SpoonInBag()
	{
		GameObject.Find("Spoon").transform.DOLocalMove(new Vector2(1f,0.65f),0.5f).OnComplete(SpoonFilling);
		GameObject.Find("Spoon").transform.DORotate(new Vector3(0f,0f,0f),0.5f).SetDelay(0.3f);
		// Incremented before SpoonFilling runs half a second later, so that method already sees
		// the new count.
		countBeanSpoon++;
	}
	public void SpoonFilling()
	{
		GameObject.Find("Spoon").transform.DOLocalMove(new Vector2(0.07f,0.52f),0.5f);
		// The loop completes within this call, so the visible result is the final alpha, just
		// under 1.
		for (float i = 0; i < 1; i += 0.005f) 
		{
			GameObject.Find ("SpoonBean").GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, i);
		}
		// Fades the bag for this trip: count 1 uses Bag (1), any other count uses Bag (2).
		for (float i = 1; i > 0; i -= 0.005f) 
		{
			if (countBeanSpoon == 1) 
			{
				GameObject.Find ("Bag (1)").GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, i);
			} 
			else 
			{
				GameObject.Find ("Bag (2)").GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, i);
			}
		}
		// After a 1 s delay the spoon carries the beans toward the jug; a Drag component is added
		// only when that move ends.
		GameObject.Find("Spoon").transform.DOLocalMove(new Vector2(-4.63f,0.68f),0.5f).OnComplete(ReAddDragScript).SetDelay(1);
		GameObject.Find ("PickBeans").GetComponent<AudioSource> ().Play ();
	}
	void ReAddDragScript()
	{
		GameObject.Find("Spoon").AddComponent<Drag> ();
		GameObject.Find ("tk2dCamera").transform.DOLocalMove (new Vector3 (-6.4f,0,-10), 0.5f);
		GameManager.Instance.JugActive = true;
	}
	public void SpoonInJug()
	{
		GameObject.Find("Spoon").transform.DOLocalMove(new Vector2(-5.37f,2.96f),0.5f).OnComplete(SpoonJugDrop);
	}
	void SpoonJugDrop()
	{
		GameObject.Find("Spoon").transform.DORotate(new Vector3(0f,0f,0f),0.5f).OnComplete(LayerAppear);
	}
	void LayerAppear()
	{
		for (float i = 0; i < 1; i += 0.005f) 
		{
			// The name is built from the counter, so count 1 shows Blend1 and count 2 shows
			// Blend2.
			GameObject.Find ("Blend" + countBeanSpoon).GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, i);
		}
		for (float i = 1; i > 0; i -= 0.005f) 
		{
			GameObject.Find ("SpoonBean").GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, i);
		}
		// After the first trip the spoon returns for a second scoop; after the second the cap goes
		// on instead.
		if (countBeanSpoon == 1) 
		{
			GameObject.Find ("Spoon").transform.DOLocalMoveX (1.776081f, 1).SetEase(Ease.OutBack).SetDelay(1).OnComplete(ReAddDragSecondScript);
			GameObject.Find ("DropBeans").GetComponent<AudioSource> ().Play ();
		} else 
		{
			EnterCap ();
		}
	}
	void ReAddDragSecondScript()
	{
		GameObject.Find("Spoon").AddComponent<Drag> ();
		GameObject.Find ("tk2dCamera").transform.DOLocalMove (new Vector3 (0,0,-10), 0.5f);
		GameManager.Instance.JugActive = false;
	}
	void EnterCap()
	{
		GameObject.Find("Spoon").transform.DOLocalMoveX(5f,1).SetEase(Ease.OutBack);
		GameObject.Find("BlenderCap").transform.DOLocalMoveX(-0.21f,1).SetEase(Ease.OutBack);
		// Wires the blender button at runtime so a press calls BlenderBtn on the Scene2 object.
		GameObject.Find ("BlenderButton").AddComponent<tk2dButton> ().targetObject = GameObject.Find ("Scene2");
		GameObject.Find ("BlenderButton").GetComponent<tk2dButton> ().ActionDown = "BlenderBtn";
	}
	void BlenderBtn()
	{
		// Clearing the action makes the blender start only once.
		GameObject.Find ("BlenderButton").GetComponent<tk2dButton> ().ActionDown = "";
		GameObject.Find ("GrinderSound").GetComponent<AudioSource> ().Play ();
		GameObject.Find("Blender").transform.DOShakeRotation (4, 2,50,90,true);
		StartCoroutine (ShowLayer ());
	}
	IEnumerator ShowLayer()
	{
		// About 200 steps of at least 0.01 s each, so the mix fades in over roughly 2 s or more.
		for (float i = 0; i < 1; i += 0.005f) 
		{
			GameObject.Find ("BlendMix").GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, i);
			yield return new WaitForSeconds (0.01f);
		}
		yield return new WaitForSeconds (1);
		GameObject.Find ("Blend1").GetComponent<tk2dSprite> ().color = new Color (1, 1, 1,0);
		GameObject.Find ("Blend2").GetComponent<tk2dSprite> ().color = new Color (1, 1, 1,0);
		GameObject.Find ("Blender").transform.DOLocalMove (new Vector3 (-12f,1.5f,0), 0.5F);
		GameObject.Find ("Blender").transform.DOScale (new Vector3 (0.6f,0.6f,0), 0.5f);
		GameObject.Find ("tk2dCamera").transform.DOLocalMove (new Vector3 (-12.8f,0,-10), 0.5f);
		// Waits out the 0.5 s move before making the blender draggable.
		yield return new WaitForSeconds (0.5f);
		GameObject.Find ("Blender").AddComponent<Drag> ();
	}
	public void BlendermixPutInBowl()
	{
		GameObject.Find ("Blender").transform.DOLocalMove (new Vector3 (-11.26903f,-0.1687213f,0), 0.5F);
		// The pour begins only when the 75 degree tilt ends.
		GameObject.Find ("Blender").transform.DORotate (new Vector3 (0f,0f,75f), 0.5F).OnComplete (DropBeanPowder);
		GameObject.Find ("BlenderCap").GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, 0);
	}
	void DropBeanPowder()
	{
		GameObject.Find ("BlendMix").transform.DOScale (new Vector3(0,0,0), 1.5f).SetDelay(0.5f);
		GameObject.Find ("BowlPowder").transform.DOScale (new Vector3(1,1,1), 1.5f).SetDelay(0.5f);
		// The blender leaves 2 s later, once the powder tweens (0.5 s delay plus 1.5 s) finish,
		// and BigObject then enlarges the bowl.
		GameObject.Find ("Blender").transform.DOLocalMove (new Vector3 (-19.26903f,-0.1687213f,0), 0.5F).SetDelay(2).OnComplete(BigObject);
	}
	void BigObject()
	{
		GameObject.Find ("Bowl").transform.DOMove (new Vector2 (-12.8f, -1.8f), 1);
		GameObject.Find ("Bowl").transform.DOScale (new Vector2 (2, 2), 1);
		GameObject.Find("NextBtn").transform.DOMoveY(3,1).SetDelay (2);
	}
	void NextBtnPress()
	{
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex +1);
		ADScript.Instance.ShowIntestitial ();
	}
}
