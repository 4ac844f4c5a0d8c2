using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

// The game keeps static state: tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Starts the example's scene as the program does, in a fresh process state and save folder.</summary>
public static class World
{
	public static void Start (Action beforeLoad = null)
	{
		// The last scene goes first, so that no singleton cached in a generic static outlives it.
		Host.RegisterScene ("", () => { });
		UnityEngine.SceneManagement.SceneManager.LoadScene ("");
		foreach (Type t in typeof (GameManager).Assembly.GetTypes ().Concat (typeof (GameScene).Assembly.GetTypes ()).Where (t => !t.ContainsGenericParameters)) {
			foreach (FieldInfo f in t.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where (f => !f.IsLiteral && !f.IsInitOnly))
				f.SetValue (null, null);
			if (t.TypeInitializer != null)
				Rerun (t.TypeInitializer);
		}
		Host.echo = false;
		string folder = Path.Combine (Path.GetTempPath (), "game-tests", Guid.NewGuid ().ToString ("N"));
		Application.persistentDataPath = Path.Combine (folder, "save");
		beforeLoad?.Invoke ();
		Commands.Start (folder);
	}

	/// <summary>Runs a type's static initializer again, as a fresh process would have it.</summary>
	static void Rerun (ConstructorInfo initializer)
	{
		DynamicMethod call = new DynamicMethod ("rerun", null, Type.EmptyTypes, initializer.Module, true);
		ILGenerator il = call.GetILGenerator ();
		il.Emit (OpCodes.Call, initializer);
		il.Emit (OpCodes.Ret);
		((Action)call.CreateDelegate (typeof (Action))) ();
	}

	public static void Run (params string[] lines)
	{
		foreach (string line in lines)
			Commands.Run (line);
	}

	public static T Get<T> (string objectName) { return GameObject.Find (objectName).GetComponent<T> (); }

	public static string Screen () { return string.Join ("\n", Commands.Screen ()); }

	public static bool Logged (string line) { return Host.log.Contains (line); }

	/// <summary>How many times the game printed that line.</summary>
	public static int Logs (string line) { return Host.log.Count (l => l == line); }

	public static bool Shown (string text) { return Screen ().Contains (text); }

	/// <summary>Closes the tutorial, as its close button does.</summary>
	public static void CloseTutorial () { Run ("send btn_CloseTutorial onBtnClick", "wait 0.1"); }
}
