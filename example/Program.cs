/*
 * Parses the command line, builds the game scene and then runs a script of commands against it,
 * printing what it finds. Leading "--name value" pairs are read first. SceneBuilder.Build then
 * makes the scene, and the remaining arguments are read as commands through the shared cursor a
 * and i. Next, F and Click all advance that cursor, so each command's arguments must follow it
 * directly. A prefs file named with --prefs is saved back once the commands end.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starts the game: options --prefs FILE and --link JSON, then the commands wait S,
/// click Type.Method [N], open NAME, close NAME, aim X Y and show.
/// </summary>
public class Program
{
	static void Main(string[] args) => Run(args);

	/// <summary>
	/// The argument array and the index of the next unread argument, shared by Next, F, Click and
	/// the command loop in Run.
	/// </summary>
	static string[] a;
	static int i;
	/// <summary>
	/// Returns the current argument and moves past it; reading past the last argument throws
	/// IndexOutOfRangeException.
	/// </summary>
	static string Next() => a[i++];
	/// <summary>
	/// Parses with the invariant culture, so "0.5" reads the same whatever the machine's locale.
	/// </summary>
	static float F() => float.Parse(Next(), CultureInfo.InvariantCulture);
	/// <summary>
	/// Two decimals with a dot, e.g. 1.234f gives "1.23" and -3 gives "-3.00".
	/// </summary>
	static string F2(float f) => f.ToString("0.00", CultureInfo.InvariantCulture);

	public static void Run(string[] args)
	{
		string prefs = null;
		a = args;
		i = 0;
		// Cleared on each Run, so a link from an earlier call does not carry over.
		Branch.OpenedWithLink = null;
		// Only option pairs at the very front are read; the loop stops at the first argument not
		// starting with "--" or when fewer than two remain. An unknown option is skipped together
		// with its value. For "--prefs p wait 1" the index ends at 2, on "wait".
		for (; i + 1 < args.Length && args[i].StartsWith("--"); i += 2)
		{
			// The path is kept in prefs as well, so the same file is written back at the end.
			if (args[i] == "--prefs") Host.LoadPrefs(prefs = args[i + 1]);
			else if (args[i] == "--link") Branch.OpenedWithLink = args[i + 1];
		}
		SceneBuilder.Build();
		Host.RunFrames(1);
		while (i < args.Length)
		{
			string c = args[i++];
			if (c == "wait") Host.RunSeconds(F());
			else if (c == "click") Click();
			else if (c == "open" || c == "close")
			{
				string n = Next();
				GameObject g = Host.FindObject(n);
				// Unity's bool conversion is false both for null and for a destroyed object.
				if (g) g.SetActive(c == "open");
				else Console.WriteLine("No object " + n);
				Host.RunFrames(1);
			}
			else if (c == "aim")
			{
				// C# evaluates arguments left to right, so the first number is X and the second is
				// Y.
				Vector2 p = new Vector2(F(), F());
				// Press, wait 10 frames, move to the same point, wait 10 frames, then release,
				// giving the input handlers time to react to each step.
				Host.Press(p);
				Host.RunFrames(10);
				Host.Move(p);
				Host.RunFrames(10);
				Host.Release();
				Host.RunFrames(1);
			}
			else if (c == "show") Show();
			else Console.WriteLine("Unknown command " + c);
		}
		// Saving happens only when --prefs was given.
		if (prefs != null) Host.SavePrefs(prefs);
	}

	/// What a button wired to Type.Method does; a method with a parameter takes the next argument.
	static void Click()
	{
		string name = Next();
		string[] tm = name.Split('.');
		// The type is looked up by name in the assembly that holds GameManager, so game scripts
		// resolve but engine types do not.
		Type t = typeof(GameManager).Assembly.GetType(tm[0]);
		Component target = t == null ? null : Host.FindComponent(t);
		// Takes the first instance method, public or not, with the given name and at most one
		// parameter.
		MethodInfo m = t?.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(x => x.Name == tm[1] && x.GetParameters().Length <= 1);
		if (target == null || m == null)
		{
			Console.WriteLine("No component or method for " + name);
			return;
		}
		// Each parameter takes the next argument, converted to its type, e.g. "click
		// ScoreHandler.increaseUserScore 5" passes the int 5. A throw inside the method comes
		// wrapped in TargetInvocationException, hence the InnerException message.
		try { m.Invoke(target, m.GetParameters().Select(p => Convert.ChangeType(Next(), p.ParameterType, CultureInfo.InvariantCulture)).ToArray()); }
		catch (Exception e) { Debug.LogError("Exception in " + name + ": " + (e.InnerException ?? e).Message); }
		// Runs after the call whether or not it threw, but not when the type or method was not
		// found.
		Host.RunFrames(1);
	}

	static void Show()
	{
		ScoreHandler s = ScoreHandler.instance;
		Console.WriteLine($"state {GameManager.instance.gameState}, score {s.score}, UserScore {s.UserScore}, highScore {s.highScore}, coins {PlayerPrefs.GetInt("SPECIALPOINTS")}, ammos {ShootHandler.instance.ammos}");
		// Skips destroyed rows and lists them top to bottom by descending y.
		foreach (Row r in RowsManager.instance.rows.Where(r => r).OrderByDescending(r => r.transform.position.y))
			Console.WriteLine("row: " + string.Join(", ", r.rowObjects.Where(o => o).Select(o =>
			{
				// Life is taken from the first of Brick, Coin and Clock found; items with none of
				// these print no life suffix.
				int? life = o.GetComponent<Brick>()?.life ?? o.GetComponent<Coin>()?.life ?? o.GetComponent<Clock>()?.life;
				return $"{o.name} ({F2(o.transform.position.x)}, {F2(o.transform.position.y)})" + (life == null ? "" : " life " + life);
			})));
		// Only panels active in the hierarchy are listed, so a panel under a hidden parent is left
		// out.
		Console.WriteLine("panels: " + string.Join(", ", SceneBuilder.Panels.Where(p => p && p.activeInHierarchy).Select(p => p.name)));
		foreach (Text t in Host.SceneObjects(false).Select(g => g.GetComponent<Text>()).Where(t => t != null && t.enabled))
			Console.WriteLine($"text {t.name}: {t.text}");
	}
}
