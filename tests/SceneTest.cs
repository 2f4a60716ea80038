using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from empty prefs (plus the given ones) and the example's scene after its
/// first frame.
/// </summary>
public abstract class SceneTest
{
	protected SceneTest() : this(true) { }

	/// <param name="seenTutorial">false: the first launch, which starts the tutorial round.</param>
	protected SceneTest(bool seenTutorial)
	{
		PlayerPrefs.DeleteAll();
		Branch.OpenedWithLink = null;
		if (seenTutorial) PlayerPrefs.SetInt("TUTORIALSHOWN", 100);
		Random.InitState(1);
		SceneBuilder.Build();
		Host.RunFrames(1);
	}

	protected static T Find<T>() where T : Component => Host.FindComponent<T>();
	protected static GameObject Obj(string name) => Host.FindObject(name);
	protected static void Wait(float seconds) => Host.RunSeconds(seconds);

	/// Touch at a world point, hold, release: one shot toward it.
	protected static void Aim(float x, float y)
	{
		Host.Press(new Vector2(x, y));
		Host.RunFrames(10);
		Host.Release();
		Host.RunFrames(1);
	}

	protected static void Play()
	{
		MainMenuGUI.instance.OnPlayButtonClick();
		Host.RunFrames(1);
	}

	/// A copy of a row item prefab in a row (the top one by default) at world x,y, as RowsGenerator adds them.
	protected static GameObject Put(GameObject prefab, float x, float y, Row row = null)
	{
		row = row ?? Rows[0];
		GameObject g = Object.Instantiate(prefab);
		g.name = prefab.name;
		g.transform.SetParent(row.transform);
		g.transform.localScale = Vector3.one * RowsGenerator.instance.brickSideSize();
		g.transform.position = new Vector3(x, y, 0);
		row.rowObjects.Add(g.GetComponent<RowObject>());
		return g;
	}

	protected static Row[] Rows => RowsManager.instance.rows.Where(r => r).OrderByDescending(r => r.transform.position.y).ToArray();
}
