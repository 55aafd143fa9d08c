/*
 * Plays the game through Game.Do's typed commands and checks transforms, sprite alphas, sounds and
 * the lines printed to the captured console. Each test gets a fresh instance, whose constructor
 * points HOME at a new temporary folder, captures Console output, destroys any BGSound still in
 * the scene from an earlier test, clears the quit flag and starts at the menu. Dispose deletes the
 * folder. Engine, the scene list and Console are static and shared, so the assembly attribute
 * turns off parallel runs. Enter loads a scene directly and runs one frame so that its Start
 * methods run before the test acts.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game played from the example's start, by its typed commands, in a home folder of the test's own.
public class GameTests : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly string home = Directory.CreateTempSubdirectory().FullName;

	public GameTests()
	{
		Environment.SetEnvironmentVariable("HOME", home);
		Console.SetOut(output);
		// Find gives one object per call, and Destroy removes it from the scene at once, so the
		// loop stops when none is left.
		while (GameObject.Find("BGSound") != null)
			UnityEngine.Object.Destroy(GameObject.Find("BGSound"));
		Engine.quit = false;
		Game.Start();
	}

	public void Dispose() { Directory.Delete(home, true); }

	static void Play(params string[] lines)
	{
		foreach (var line in lines)
			Game.Do(line);
	}

	static void Enter(int scene)
	{
		Engine.Load(scene);
		Engine.Frame();
	}

	static void PourThePowder()
	{
		Enter(3);
		Play("wait 1", "drag PowderBowl -1 2.5", "wait 5.5");
	}

	static void Decorate()
	{
		Enter(4);
		// Four clicks step through panels 2 to 5; the fifth ends decorating.
		Play("click Next", "click Next", "click Next", "click Next", "click Next");
	}

	static Transform At(string name) { return Engine.Named(name).transform; }
	/// <summary>
	/// Playing and Alpha use Find and need an active object. At uses Named, which also reaches
	/// inactive ones.
	/// </summary>
	static bool Playing(string name) { return GameObject.Find(name).GetComponent<AudioSource>().isPlaying; }
	static float Alpha(string name) { return GameObject.Find(name).GetComponent<tk2dSprite>().color.a; }

	[Fact]
	public void MenuBouncesInItsButtonsStartsTheMusicAndAnswersEachButton()
	{
		Play("wait 1");
		Assert.Equal(1, At("Rate").localScale.x, 2);
		Assert.Equal(0, At("Play").localScale.x, 2);
		Play("wait 1");
		Assert.Equal(1, At("Play").localScale.x, 2);
		Assert.True(Playing("BGSound"));
		Play("click Rate", "click Policy", "click Play");
		// The three actions must print in this order. The expected text joins lines with \n, so it
		// matches only where WriteLine ends lines that way.
		Assert.Contains("open https://more.example/apps/\nopen https://policy.example/privcy-policy/\nscene 1 loaded", output.ToString());
		// Clicking Play has already loaded scene 1, so the menu is reloaded to try Escape there.
		Engine.Load(0);
		Play("key Escape");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void LoadingFillsTheBarOverItsTimeThenLoadsGrinding()
	{
		Play("click Play", "wait 1.5");
		// 1.5 of the 3 seconds gives about 0.5, and the range allows for whole frames.
		Assert.InRange(GameObject.Find("Fillbar").GetComponent<Image>().fillAmount, 0.4f, 0.55f);
		Play("wait 2");
		Assert.Equal(2, Engine.loaded);
	}

	[Fact]
	public void GrindingScoopsTwiceGrindsPoursThePowderAndMovesOn()
	{
		Enter(2);
		// The first scoop at (5, -3) takes nothing, and Bag (1) stays full. Only the scoop at (0,
		// 0) empties it into the spoon.
		Play("wait 1", "drag Spoon 5 -3", "wait 2.5");
		Assert.Equal(1, Alpha("Bag (1)"));
		Play("drag Spoon 0 0", "wait 2.5");
		Assert.True(Alpha("Bag (1)") < 0.01f && Alpha("SpoonBean") > 0.99f && Playing("PickBeans"));
		Assert.Equal(-6.4f, At("tk2dCamera").position.x, 2);
		Play("drag Spoon -3 2", "wait 4");
		Assert.Equal(0, Alpha("Blend1"));
		Play("drag Spoon -6 2", "wait 4");
		Assert.True(Alpha("Blend1") > 0.99f && Alpha("SpoonBean") < 0.01f && Playing("DropBeans"));
		Assert.Equal(0, At("tk2dCamera").position.x, 2);
		Play("drag Spoon 0 0", "wait 2.5", "drag Spoon -6 2", "wait 2");
		Assert.True(Alpha("Bag (2)") < 0.01f && Alpha("Blend2") > 0.99f);
		Assert.Equal(-0.21f, At("BlenderCap").localPosition.x, 2);
		Play("click BlenderButton", "wait 6");
		Assert.True(Playing("GrinderSound") && Alpha("BlendMix") > 0.99f);
		Assert.Equal(-12, At("Blender").position.x, 2);
		Assert.Equal(-12.8f, At("tk2dCamera").position.x, 2);
		Play("click Blender");
		Assert.Equal(1, Alpha("BlenderCap"));
		Play("drag Blender -11 0", "wait 6");
		Assert.Equal(1, At("BowlPowder").localScale.x, 2);
		Assert.Equal(2, At("Bowl").localScale.x, 2);
		Assert.Equal(3, At("NextBtn").position.y, 2);
		Play("click NextBtn");
		Assert.Equal(3, Engine.loaded);
		Assert.Contains("ad: interstitial", output.ToString());
	}

	[Fact]
	public void BrewingPoursThePowderThenAHeldHandleFillsTheCup()
	{
		Enter(3);
		Play("wait 1", "drag PowderBowl 5 -3", "wait 2");
		Assert.Equal(-3, At("PowderBowl").position.y, 2);
		Play("drag PowderBowl -1 2.5", "wait 5.5");
		Assert.Equal(0, At("BowlPowder").localScale.x, 2);
		Assert.Equal(5.2f, At("PowderBowl").position.x, 2);
		Assert.True(Playing("Pour") && GameObject.Find("Hint") != null);
		Play("press MachineHandle", "wait 1.5");
		Assert.Equal(45, At("MachineHandle").eulerAngles.z, 1);
		Assert.Equal(-175, At("Needle").eulerAngles.z, 1);
		Assert.Equal(1, At("CoffeeLayer").localScale.x, 2);
		Assert.Equal(0.25f, At("CupLayer").localScale.x, 2);
		Play("wait 2", "release MachineHandle", "wait 3");
		Assert.Equal(1, At("CupLayer").localScale.x, 1);
		Assert.Equal(0, At("MachineHandle").eulerAngles.z, 1);
		// The emptied ActionDown means later presses on the handle send nothing, since tk2dButton
		// skips empty actions.
		Assert.Equal("", GameObject.Find("MachineHandle").GetComponent<tk2dButton>().ActionDown);
		Assert.Equal(3, At("NextBtn").position.y, 2);
		Play("click NextBtn");
		Assert.Equal(4, Engine.loaded);
		Assert.Contains("ad: Chartboost", output.ToString());
	}

	[Fact]
	public void AHandleReleasedEarlyFillsNothingAndALaterReleasePausesTheFilling()
	{
		PourThePowder();
		// Released after only half a second, the handle fills nothing, and handle and needle swing
		// back to zero.
		Play("press MachineHandle", "wait 0.5", "release MachineHandle", "wait 1.5");
		Assert.Equal(0, At("CupLayer").localScale.x);
		Assert.Equal(0, At("MachineHandle").eulerAngles.z, 2);
		Assert.Equal(0, At("Needle").eulerAngles.z, 2);
		Play("press MachineHandle", "wait 1.5", "release MachineHandle", "wait 1");
		float paused = At("CupLayer").localScale.x;
		Play("wait 1");
		Assert.InRange(At("CupLayer").localScale.x, 0.2f, 0.3f);
		// While the handle is up the cup stays at the level it reached; holding it again carries
		// on from there.
		Assert.Equal(paused, At("CupLayer").localScale.x);
		Play("press MachineHandle", "wait 1.5");
		Assert.True(At("CupLayer").localScale.x > paused + 0.2f);
	}

	[Fact]
	public void DecoratingStepsThroughThePanelsThenSetsTheTableToEat()
	{
		Enter(4);
		Play("click CupsBtn1", "wait 1");
		// A cup pick removes the starting Cup1 and puts a copy of the template in its place.
		Assert.Null(GameObject.Find("Cup1"));
		Assert.NotNull(GameObject.Find("Cups1(Clone)"));
		Assert.Equal(2.2f, At("Next").position.x, 2);
		Assert.True(Playing("ButtonSound"));
		string[] picks = { "CakeBtn1", "ToppingsBtn1", "IceCreamBtn1", "FaceBtn1" };
		for (int panel = 2; panel <= 5; panel++)
		{
			Play("click Next");
			Assert.True(Engine.Named("Panel" + panel).activeSelf);
			Assert.False(Engine.Named("Panel" + (panel - 1)).activeSelf);
			Play("click " + picks[panel - 2]);
		}
		Play("click Next", "wait 6");
		Assert.False(Engine.Named("Panel5").activeSelf);
		Assert.Equal(0, At("TapToEat").position.x, 2);
		Assert.Equal(0, At("ButtonSets").position.y, 2);
		var topping = GameObject.Find("Toppings1(Clone)");
		Assert.Same(At("ToppingSet"), topping.transform.parent);
		Assert.Null(topping.GetComponent<Drag>());
		Assert.Null(topping.GetComponent<BoxCollider>());
		Assert.NotNull(GameObject.Find("Bg").GetComponent<EatScript>());
		Assert.NotNull(GameObject.Find("Bg").GetComponent<FinalScene>());
		Assert.Equal("CupDrinkDown", GameObject.Find("Cups1(Clone)").GetComponent<tk2dButton>().ActionDown);
		Assert.Contains("ad: interstitial", output.ToString());
	}

	[Fact]
	public void ACupPickReplacesTheCupWhileEachToppingPickAddsOne()
	{
		Enter(4);
		Play("click CupsBtn1", "click CupsBtn2");
		Assert.Null(GameObject.Find("Cups1(Clone)"));
		Assert.NotNull(GameObject.Find("Cups2(Clone)"));
		Play("click Next", "click Next", "click ToppingsBtn1", "click ToppingsBtn1", "click ToppingsBtn2");
		// Three topping clicks, two of them the same, leave three children under ToppingSet.
		Assert.Equal(3, At("ToppingSet").childCount);
	}

	[Fact]
	public void HoldingTheCupDrinksAndReleasingItStops()
	{
		Decorate();
		Play("press Cup1", "wait 1");
		// One second of holding drinks the coffee down to 0.88, and releasing keeps that level.
		Assert.Equal(0.88f, At("CoffeeLayer").localScale.x, 2);
		Assert.True(Playing("Drinkdown"));
		Play("release Cup1", "wait 1");
		Assert.Equal(0.88f, At("CoffeeLayer").localScale.x, 2);
		Assert.True(Playing("Drinkup") && !Playing("Drinkdown"));
	}

	[Fact]
	public void ATapInsideTheCupTakesABiteAndOneOutsideDoesNot()
	{
		Decorate();
		// A tap at (4, 0) misses the cup, while (1, -2) takes a bite whose mask copy lands at y
		// -2.
		Play("tap 4 0");
		Assert.Null(GameObject.Find("DepthMask(Clone)"));
		Play("tap 1 -2");
		Assert.Equal(-2, GameObject.Find("DepthMask(Clone)").transform.position.y, 2);
	}

	[Fact]
	public void ABiteOnTheRectanglesEdgeIsNone()
	{
		Decorate();
		var final = GameObject.Find("Bg").GetComponent<FinalScene>();
		// Points exactly on the rectangle's edges at x ±2.76, y 2.4 and y -3.75 count as outside.
		final.AddMask(2.76f, 0);
		final.AddMask(-2.76f, 0);
		final.AddMask(0, 2.4f);
		final.AddMask(0, -3.75f);
		Assert.Null(GameObject.Find("DepthMask(Clone)"));
	}

	[Fact]
	public void FinalButtonsGoHomeReplayRateAndEscapeGoesBack()
	{
		Decorate();
		Play("click Rate", "click Home");
		Assert.Contains("open https://play.google.com/store/apps/details?id=", output.ToString());
		Assert.Equal(0, Engine.loaded);
		Decorate();
		Play("click Replay");
		Assert.Equal(1, Engine.loaded);
		Decorate();
		Play("key Escape");
		// Escape from decorating goes back to scene 3.
		Assert.Equal(3, Engine.loaded);
	}

	[Fact]
	public void PlaySwingsBetweenPlusAndMinusTwentyDegrees()
	{
		Engine.Frame();
		// After one frame the button is at 20 degrees, and it reaches -20 half a second later and
		// 20 again after another half.
		Assert.Equal(20, At("Play").eulerAngles.z, 1);
		Play("wait 0.5");
		Assert.Equal(-20, At("Play").eulerAngles.z, 1);
		Play("wait 0.5");
		Assert.Equal(20, At("Play").eulerAngles.z, 1);
	}

	[Fact]
	public void MusicOutlivesSceneLoadsAndIsNotRestartedBackAtTheMenu()
	{
		Play("wait 0.1", "click Play", "wait 4");
		Assert.Equal(2, Engine.loaded);
		Assert.True(Playing("BGSound"));
		Engine.Load(0);
		Play("wait 0.1");
		Assert.True(Playing("BGSound"));
		// The music started once: exactly one printed line reads "sound BGSound plays".
		Assert.Single(output.ToString().Split('\n'), "sound BGSound plays");
	}

	[Fact]
	public void HoldingTheLeftButtonPaintsThePixelUnderTheCursorBlack()
	{
		Enter(4);
		Play("tap 0 0");
		var image = GameObject.Find("Paint").GetComponent<Paint>().image2d;
		// World (0, 0), seen by a camera at (0, 0, -10), maps to screen (512, 384), the centre
		// pixel.
		Assert.Equal(Color.black, image.ShownPixel(Screen.width / 2, Screen.height / 2));
		Assert.NotEqual(Color.black, image.ShownPixel(0, 0));
	}

	[Fact]
	public void EachMenuStartWritesOneFirstLineAndTenMoreHelloLines()
	{
		// Two menu starts, the first and the reload, give one line in FileName.txt and 2 × 10
		// lines in WriteFile.txt.
		Engine.Frame();
		Engine.Load(0);
		Engine.Frame();
		string documents = Path.Combine(home, "Documents");
		Assert.Equal(new[] { "First line" }, File.ReadAllLines(Path.Combine(documents, "FileName.txt")));
		Assert.Equal(Enumerable.Repeat("Hellow World", 20), File.ReadAllLines(Path.Combine(documents, "WriteFile.txt")));
	}

	[Fact]
	public void ADraggedItemKeepsItsGrabPointHidesTheCursorAndRaisesItsEvents()
	{
		Enter(4);
		Play("click Next", "click Next", "click ToppingsBtn1");
		var item = GameObject.Find("Toppings1(Clone)");
		var drag = item.GetComponent<Drag>();
		string raised = "";
		drag.ActionDownEvent += () => raised += "down ";
		drag.ActionMoveEvent += () => raised += "move ";
		drag.ActionUpEvent += () => raised += "up";
		// The grab offset is kept: grabbed at (0.5, 0.5) and moved to (2.5, 1.5), the item lands
		// at (2, 1).
		Engine.MouseDown(item, new Vector3(0.5f, 0.5f, 0));
		Assert.False(Cursor.visible);
		Engine.MouseMove(new Vector3(2.5f, 1.5f, 0));
		Engine.Frame();
		Engine.MouseUp();
		Assert.True(Cursor.visible);
		Assert.Equal(2, item.transform.position.x, 2);
		Assert.Equal(1, item.transform.position.y, 2);
		Assert.Equal("down move up", raised);
	}
}
