/*
 * Unit-checks two rules on objects built by hand with no scene: the clamping of the tolerance
 * range to 1 to 100, and the bounce of AlphaScript's scale. The constructor resets the host before
 * each test so no objects from other tests remain.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests
{
	public RuleTests() { Host.Reset(); }

	static GameObject[] Texts(int n)
	{
		return Enumerable.Range(0, n).Select(i => { GameObject go = new GameObject("T" + i); go.AddComponent<TextMesh>(); return go; }).ToArray();
	}
	static string Text(GameObject go) { return go.GetComponent<TextMesh>().text; }

	[Fact]
	public void ToleranceRangeIsClampedToOneToHundred()
	{
		ScoreManagerScript score = new GameObject("Score").AddComponent<ScoreManagerScript>();
		score.StartNumbers = Texts(3);
		score.MainNumbers = Texts(5);
		score.TargetCountSettings(98);
		// Target 98 with tolerance 5 gives 93 to 103, clamped to 100; target 3 gives -2, clamped
		// to 1, up to 8.
		score.ToleranceSetting(5);
		Assert.Equal(new[] { "98", "93", "100" }, score.StartNumbers.Select(Text));
		score.TargetCountSettings(3);
		score.ToleranceSetting(5);
		// MainNumbers 2 and 3 hold the two ends of the range.
		Assert.Equal(new[] { "1", "8" }, new[] { Text(score.MainNumbers[2]), Text(score.MainNumbers[3]) });
	}

	[Fact]
	public void AlphaScriptScaleTurnsAtItsBounds()
	{
		GameObject beam = new GameObject("Beam");
		beam.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null);
		beam.transform.localScale = new Vector3(1, 1, 1);
		AlphaScript alpha = beam.AddComponent<AlphaScript>();
		alpha.scale = true;
		alpha.scaleSpeed = 3;
		alpha.minScale = 0.5f;
		alpha.maxScale = 2;
		float max = 0, min = 10;
		// 240 frames give time for at least one full swing up and back down at speed 3.
		for (int i = 0; i < 240; i++)
		{
			Host.Frame();
			max = System.Math.Max(max, beam.transform.localScale.x);
			// The low end counts only after the top is reached, so the starting 1 is not taken as
			// the minimum.
			if (max >= 2) min = System.Math.Min(min, beam.transform.localScale.x);
		}
		Assert.InRange(max, 2f, 2.1f);
		Assert.InRange(min, 0.4f, 0.5f);
		// Scaling leaves z at 1 and the color white.
		Assert.Equal(1f, beam.transform.localScale.z);
		Assert.Equal(Color.white, beam.GetComponent<Renderer>().material.color);
	}
}
