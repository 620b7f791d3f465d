/*
 * Checks the scripts end to end. Each test gets a freshly reset scene from Program.Scene, then
 * drives Engine.Frame in 0.02 s steps. It clicks window points through Engine.click and holds
 * mouse buttons through Engine.held. It then inspects the "Lightning(Clone)" and "Child(Clone)"
 * copies that appear in Engine.scene.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

//The engine's state is static, so the tests stay in this one class
public class Tests {

	public Tests() { Program.Scene(); }

	static HashSet<GameObject> Run(float seconds, string name = "Lightning(Clone)") {
		HashSet<GameObject> seen = new();
		// Starting at 0.01 keeps the frame count exact despite float drift: Run(0.04f) runs two
		// frames and Run(1) runs fifty.
		for (float t = 0.01f; t < seconds; t += 0.02f) {
			Engine.Frame(0.02f);
			// Names are collected after every frame, so copies destroyed before the run ends still
			// count.
			seen.UnionWith(Engine.scene.Where(g => g.name == name));
		}
		return seen;
	}

	static void Click(float x, float y) {
		Engine.click = new Vector3(x, y, 0);
		Engine.Frame(0.02f);
	}

	static GameObject Fire() {
		Click(700, 425);	//RUN
		return Run(0.04f).Last();
	}

	[Fact]
	public void RunClickFiresABoltThatStopsAtTheFinishAndIsGoneHalfASecondLater() {
		GameObject bolt = Fire();
		LeS les = bolt.GetComponent<LeS>();
		// The loop allows at most 50 frames, one second, for the bolt's speed to reach zero.
		for (int i = 0; i < 50 && les.speed != 0; i++) Engine.Frame(0.02f);
		Assert.Equal(0, les.speed);
		// 3.5 is Finish's radius 3 plus the bolt collider's default 0.5, the distance under which
		// Frame counts the two as touching.
		Assert.True((bolt.transform.position - new Vector3(0, 0, 50)).magnitude < 3.5f);
		Run(0.4f);
		Assert.Contains(bolt, Engine.scene);
		Run(0.2f);
		Assert.DoesNotContain(Engine.scene, g => g.GetComponent<LeS>() != null);
	}

	[Fact]
	public void OneShotFiresOnceHeldMiddleRepeatsAndRightStops() {
		Engine.held[1] = true;
		Assert.Empty(Run(0.5f));
		Engine.held[1] = false;
		Assert.True(Fire().transform.position.magnitude < 4);
		Assert.Single(Run(1.5f));
		Click(650, 395);	//One shot off
		Engine.held[2] = true;
		Assert.Equal(3, Run(1).Count);
		// A new array releases button 2 and holds button 1 in one step.
		Engine.held = new[] { false, true, false };
		Run(1.5f);
		Assert.Empty(Run(0.5f));
	}

	[Fact]
	public void WindowSlidersAndFlareSetTheNextBolt() {
		Click(790, 205);	//Speed lightning, right end
		Click(625, 85);		//Parent start width, left end
		Click(750, 395);	//Flare off
		Assert.Contains("Speed lightning =200", Engine.labels);
		Assert.Contains("Parent start width =0.1", Engine.labels);
		GameObject bolt = Fire();
		Assert.Equal(200, bolt.GetComponent<LeS>().speed);
		Assert.Equal(0.1f, bolt.GetComponent<TrailRenderer>().startWidth);
		Assert.False(bolt.GetComponent<LensFlare>().enabled);
	}

	[Fact]
	public void BoltGrowsThirdWideChildrenThatFollowItAndNeverBranch() {
		GameObject bolt = Fire();
		HashSet<GameObject> children = Run(0.4f, "Child(Clone)");
		Assert.Equal(2, children.Count);
		foreach (GameObject c in children) {
			Assert.Equal(2 / 3f, c.GetComponent<TrailRenderer>().startWidth);
			Assert.Equal(15, c.GetComponent<LeS>().speed);
			Assert.False(c.GetComponent<Light>().enabled || c.GetComponent<LensFlare>().enabled);
			// Comparing parent Transforms shows each child was attached to this very copy, not to
			// the prefab.
			Assert.Equal(bolt.transform, c.transform.parent);
		}
		Run(1);
		Click(625, 265);	//Max child lightning, left end
		Fire();
		Assert.Contains("Max child lightning =0", Engine.labels);
		Assert.Empty(Run(0.4f, "Child(Clone)"));
	}

	[Fact]
	public void CameraTakesFrontsPoseThenSidesWhenPicked() {
		Transform camera = Camera.main.transform;
		Engine.Frame(0.02f);
		Assert.Equal("(0.0, 2.0, -10.0) (0.0, 0.0, 1.0)", camera.position + " " + camera.rotation * Vector3.forward);
		Engine.pick = "Side";
		Engine.Frame(0.02f);
		Assert.Equal("(-40.0, 2.0, 25.0) (1.0, 0.0, 0.0)", camera.position + " " + camera.rotation * Vector3.forward);
	}
}
