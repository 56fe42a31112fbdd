using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of the game, played through the example's scene and frames.
/// </summary>
public class JobTests
{
	private static Transform Ui(string path)
	{
		return GameObject.Find("Canvas").transform.Find("Screen/" + path);
	}

	private static Vector2 Place(string path)
	{
		return ((RectTransform)Ui(path)).anchoredPosition;
	}

	[Fact]
	public void FirstMoveStartsTheBattleAfterTheDropIn()
	{
		Host.Load();
		Host.Click(31);
		Host.Click(0);
		Host.Wait(6.0f);

		Assert.Equal(0.0f, Place("PlayerSign").x, 0.01f);
		Assert.Equal(Color.blue, Ui("PlayerSign").GetComponent<Image>().color);
		Assert.Equal(800.0f, Place("BattlePanel/HintButton").y, 0.01f);
		Assert.Equal(800.0f, Place("BattlePanel/HomeButton").y, 0.01f);
		Transform poles = GameObject.Find("Scene/Poles").transform;
		Assert.Equal(16, poles.childCount);
		for (int i = 0; i < 16; i++)
		{
			Vector3 p = poles.Find("pole_" + i).position;
			Assert.Equal((-7.5f + 5.0f * (i % 4), 6.0f, -7.5f + 5.0f * (i / 4)), (p.x, p.y, p.z));
		}
	}
}
