// Plays the editor's part: builds the scene and passes the user's mouse in from standard input
using System;
using System.Linq;
using UnityEngine;

public static class Program {

	/// <summary>
	/// Engine.Reset comes first, so each call starts from an empty scene, cleared input and time
	/// zero; the tests call this before every test. Only the Front selector is set to activate on
	/// start.
	/// </summary>
	public static void Scene() {
		Engine.Reset();
		Camera.main = new GameObject("Main Camera").AddComponent<Camera>();
		Selector("Front", new Vector3(0, 2, -10), new Vector3(0, 0, 0), true);
		Selector("Side", new Vector3(-40, 2, 25), new Vector3(0, 90, 0), false);
		GameObject finish = new GameObject("Finish");
		finish.transform.position = new Vector3(0, 0, 50);
		finish.AddComponent<Collider>().radius = 3;
		GameObject lightning = Bolt("Lightning");
		// Only the bolt gets a collider, with the stub's default radius 0.5, so a copy meets
		// Finish's radius 3 once their centres are under 3.5 apart.
		lightning.AddComponent<Collider>();
		lightning.GetComponent<LeS>().child = Bolt("Child");
		LSrun run = new GameObject("Lightning run").AddComponent<LSrun>();
		run.start = new GameObject("Start").transform;
		run.finish = finish;
		run.Ls = lightning;
	}

	static void Selector(string name, Vector3 position, Vector3 rotation, bool onStart) {
		CameraSelector s = new GameObject(name).AddComponent<CameraSelector>();
		s.cameraPosition = position;
		s.cameraRotation = rotation;
		s.activateOnStart = onStart;
	}

	//A prefab: kept out of the scene, only its copies run
	static GameObject Bolt(string name) {
		GameObject g = new GameObject(name);
		// The GameObject constructor adds each new object to Engine.scene, so the prefab is taken
		// out at once. Its components, added afterwards, are still copied by Instantiate.
		Engine.scene.Remove(g);
		g.AddComponent<LeS>();
		g.AddComponent<Light>();
		g.AddComponent<LensFlare>();
		g.AddComponent<TrailRenderer>();
		return g;
	}

	public static void Main() {
		Scene();
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] w = line.Split(' ');
			int frames = 1;
			switch (w[0]) {
				case "press": case "release": Engine.held[int.Parse(w[1])] = w[0] == "press"; break;
				case "click": Engine.click = new Vector3(float.Parse(w[1]), float.Parse(w[2]), 0); break;
				case "pick": Engine.pick = w[1]; break;
				// Seconds become 0.02 s frames, rounded: wait 0.5 runs 25 frames.
				case "wait": frames = (int)MathF.Round(float.Parse(w[1]) / 0.02f); break;
				// Unknown commands run no frame and print nothing.
				default: continue;
			}
			// Every known command runs at least one frame unless the wait rounds to zero, so a
			// click or pick is consumed before the state is printed.
			for (int i = 0; i < frames; i++) Engine.Frame(0.02f);
			Transform camera = Camera.main.transform;
			Console.WriteLine($"t={Time.time:F2} camera at {camera.position} facing {camera.rotation * Vector3.forward}");
			if (Engine.labels.Count > 0) Console.WriteLine("window: " + string.Join(" | ", Engine.labels));
			foreach (GameObject g in Engine.scene.Where(g => g.GetComponent<LeS>() != null)) {
				TrailRenderer t = g.GetComponent<TrailRenderer>();
				Console.WriteLine($"{g.name} at {g.transform.position} width {t.startWidth}/{t.endWidth} speed {g.GetComponent<LeS>().speed} light {g.GetComponent<Light>().enabled} flare {g.GetComponent<LensFlare>().enabled}");
			}
		}
	}
}
