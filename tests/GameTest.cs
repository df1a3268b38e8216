using System.Linq;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from nothing saved and plays the scenes of example/ through the stand-in's loop, as a player would.
public abstract class GameTest
{
	/// <summary>
	/// Waits run in frames of this length, about 30 per second waited.
	/// </summary>
	protected const float Step = 1 / 30f;

	protected GameTest ()
	{
		Engine.Reset();
		Scenes.Register();
	}

	protected static void StartLobby ()
	{
		Engine.Load("Lobby");
		// A zero-length frame runs Start without moving time, so the lobby's wait is still ahead.
		Engine.Frame(0);
	}

	// The Lobby's start, run through to the CherryPop machine.
	protected static VegasSlots StartCherryPop (int seed = 1)
	{
		UnityEngine.Random.seed = seed;
		StartLobby();
		// Long enough to pass the lobby's 0.1-second wait and load CherryPop.
		Wait(0.2f);
		return GameObject.Find("CherryPop").GetComponent<VegasSlots>();
	}

	protected static UserData Player => GameObject.FindWithTag("Player").GetComponent<UserData>();

	protected static void Wait (float seconds)
	{
		for (float waited = 0; waited < seconds; waited += Step)
			Engine.Frame(Step);
	}

	protected static void Click (float x, float y, float deltaTime = Step)
	{
		Engine.Click(x, y);
		Engine.Frame(deltaTime);
	}

	protected static Vector3 OnScreen (string name, Camera camera = null) => (camera ?? Camera.main).WorldToScreenPoint(GameObject.Find(name).transform.position);

	protected static void Press (string button)
	{
		Vector3 point = OnScreen(button);
		Click(point.x, point.y);
	}

	protected static string Text (string name) => GameObject.Find(name).GetComponent<TextMesh>().text;

	protected static int Shown (string start) => Engine.Show().Count(s => s.StartsWith(start));
}
