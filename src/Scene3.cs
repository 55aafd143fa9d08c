/*
 * Runs the brewing step: the bowl pours powder into the machine, then the machine handle becomes a
 * hold-to-fill button. Pressing rotates the handle and needle and grows the coffee stream; once
 * that tween ends, Update raises fillProgress while the handle stays held, scaling the cup layer
 * and lowering the depth mask. At full progress the handle is disarmed and the Next button slides
 * in.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class Scene3 : MonoBehaviour 
{
	/// <summary>
	/// Set by Coffeefill and cleared on release or when filling completes; Update fills only while
	/// it is true.
	/// </summary>
	private bool handlePress;
	private float fillProgress;
	private float cupfilling ;
	public GameObject hint;
	// Use this for initialization
	void Start() 
	{
		GameObject.Find("PowderBowl").transform.DOLocalMoveX(1.776081f, 1).SetEase(Ease.OutBack);
		fillProgress = 0;
		hint.SetActive(false);
		ADScript.Instance.loadInterstitial ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(handlePress)
		{
			if(fillProgress <1)
			{
				// Progress is kept between holds and grows 0.5 per second, so filling takes 2 s of
				// total holding; at 0.5 the cup layer is half scale and the mask sits at y 2.5.
				fillProgress = fillProgress + Time.deltaTime * 0.5f;
				GameObject.Find("CupLayer").transform.localScale = new Vector2(fillProgress,fillProgress);
				GameObject.Find("DepthMask").transform.position = new Vector2(3.53f,3 - fillProgress);
			}
			else
			{
				Debug.Log("yes");
				GameObject.Find("MachineHandle").GetComponent<tk2dButton>().ActionDown = "";
				GameObject.Find("MachineHandle").GetComponent<tk2dButton>().ActionUp = "";
				GameObject.Find("NextBtn").transform.DOMoveY(3,1).SetDelay (2);
				handlePress = false;
				HandleBtnUp();
				// Must follow HandleBtnUp, which shows the hint, so the hint ends hidden.
				hint.SetActive(false);
			}
		}
	}
	public void BowlPutSuger()
	{
		GameObject.Find("PowderBowl").transform.DOMove(new Vector3(-0.2f,2.75f,0),1);
		GameObject.Find("PowderBowl").transform.DORotate(new Vector3(0,0,75),1).OnComplete(PutPowderInMachine);
	}
	void PutPowderInMachine()
	{
		Debug.Log ("Machien");
		// The mask rises over the same 3 s the bowl powder shrinks, and BackBowl runs when the
		// powder is gone.
		GameObject.Find ("DepthMask").transform.DOLocalMoveY (3.33f, 3).SetEase(Ease.Linear);
		GameObject.Find("BowlPowder").transform.DOScale(new Vector2(0,0),3).OnComplete(BackBowl);
		GameObject.Find ("Pour").GetComponent<AudioSource> ().Play ();
	}
	void BackBowl()
	{
		GameObject.Find("PowderBowl").transform.DORotate(new Vector3(0,0,0),0.5f);
		GameObject.Find("PowderBowl").transform.DOMove(new Vector3(5.2f,2.75f,0),1).OnComplete(HandleActive);
	}
	void HandleActive()
	{
		GameObject.Find ("MachineHandle").AddComponent<tk2dButton> ().targetObject = GameObject.Find ("Scene3");
		GameObject.Find ("MachineHandle").GetComponent<tk2dButton> ().ActionDown = "HandleBtnDown";
		GameObject.Find ("MachineHandle").GetComponent<tk2dButton> ().ActionUp = "HandleBtnUp";
		hint.SetActive (true);
	}
	void HandleBtnDown()
	{
		Debug.Log ("Log");
		GameObject.Find("Needle").transform.DORotate(new Vector3(0,0,-175),0.5f,RotateMode.LocalAxisAdd);
		// Relative rotations: HandleBtnUp applies the opposite amounts, -45 and +175, so each
		// press and release pair returns both to rest.
		GameObject.Find("MachineHandle").transform.DORotate(new Vector3(0,0,45),0.5f,RotateMode.LocalAxisAdd);
		GameObject.Find("CoffeeLayer").transform.DOScale(new Vector2(1,1),0.5f).SetDelay(0.5f).OnComplete(Coffeefill);
		GameObject.Find ("CoffeeMachineSound").GetComponent<AudioSource> ().Play ();
		hint.SetActive (false);
	}
	/// <summary>
	/// Filling starts only after the coffee layer tween ends, 1 s after the press (0.5 s delay plus
	/// 0.5 s). A release before then kills that tween in HandleBtnUp, so nothing fills.
	/// </summary>
	void Coffeefill()
	{
		handlePress = true;

	}
	void HandleBtnUp()
	{
		Debug.Log ("Log");
		handlePress = false;
		GameObject.Find("MachineHandle").transform.DORotate(new Vector3(0,0,-45),0.5f,RotateMode.LocalAxisAdd);
		GameObject.Find("Needle").transform.DORotate(new Vector3(0,0,175),0.5f,RotateMode.LocalAxisAdd);
		GameObject.Find("CoffeeLayer").transform.DOKill();
		GameObject.Find("CoffeeLayer").transform.DOScale(new Vector2(0,0),0.25f);
		GameObject.Find ("CoffeeMachineSound").GetComponent<AudioSource> ().Stop ();
		hint.SetActive (true);
	}
	void NextBtnPress()
	{
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex +1);
		ADScript.Instance.ShowChartbost ();
	}
}
