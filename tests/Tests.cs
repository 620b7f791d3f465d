using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

//The engine's state is static, so the tests stay in this one class
public class Tests {

	public Tests() { Program.Scene(); }

	static HashSet<GameObject> Run(float seconds, string name = "Lightning(Clone)") {
		HashSet<GameObject> seen = new();
		for (float t = 0.01f; t < seconds; t += 0.02f) {
			Engine.Frame(0.02f);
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
		for (int i = 0; i < 50 && les.speed != 0; i++) Engine.Frame(0.02f);
		Assert.Equal(0, les.speed);
		Assert.True((bolt.transform.position - new Vector3(0, 0, 50)).magnitude < 3.5f);
		Run(0.4f);
		Assert.Contains(bolt, Engine.scene);
		Run(0.2f);
		Assert.DoesNotContain(Engine.scene, g => g.GetComponent<LeS>() != null);
	}
}
