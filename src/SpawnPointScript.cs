/*
 * Spawns rows of obstacle cubes from a pool, placed to the left and right of this spawn point in
 * the parent's local space. For each side, randomCubeLine draws a lane of 0 or 1 and limits
 * repeats of the previous row. GetInActiveCubeScript reuses a pooled cube or instantiates a new
 * one, and CubeOnInActive returns a cube to the pool, adding a point for every second cube
 * returned. In tutorial mode, Start pre-draws 16 rows into TutorialManager, and
 * TutorialSpawnLineOfCube replays them in order.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpawnPointScript : MonoBehaviour {

	public GameObject cubePrefab;

	[HideInInspector] public List<CubeScript> activeCubes;
	[HideInInspector] public List<CubeScript> inActiveCubes;

	int inactiveCount;
	/// <summary>
	/// lastLeft and lastRight hold the previous row's lanes; SamelineCount counts how many
	/// immediate repeats have been allowed.
	/// </summary>
	int lastLeft, lastRight, SamelineCount = 0;
	void Start () {
		activeCubes = new List<CubeScript>();
		inActiveCubes = new List<CubeScript>();

		if (GameManager.Instance.playMode == GameManager.PlayMode.PlayModeTutorial) {
			for (int i = 0; i < 16; ++i) {
				TutorialSpawnPoints t;

				int[] arr = randomCubeLine();
				t.LeftPoint = arr[0];
				t.RightPoint = arr[1];
				// The row is stored as the previous one, so the next draw's repeat check compares
				// against it.
				lastLeft = arr[0]; lastRight = arr[1];

				TutorialManager.Instance.tutorialSpawnPoints.Add (t);
			}
		}
	}

	public void SpawnLineOfCube()
	{
		int[] arr = randomCubeLine();
		lastLeft = arr [0]; lastRight = arr [1];
		int counter = 0;
		// i takes -1 and then 1, so the left cube uses arr[0] and the right cube uses arr[1].
		for (int i = -1; i < 2; i += 2)
		{
			var x = arr [counter];

			counter++;

			CubeScript cube = GetInActiveCubeScript();
			var height = cube.GetComponent<Renderer>().bounds.size.y;

			var parent = transform.parent;
			var translate = parent.right.normalized;
			// The offset is (lane + 0.5) along the parent's right axis, signed by side: lane 0
			// gives 0.5 and lane 1 gives 1.5, so a right cube in lane 1 sits 1.5 units right; the
			// center is raised by half the cube's height.
			translate = translate * (x + 0.5f) * i;
			translate.y = height * 0.5f;
			var localPos = parent.InverseTransformPoint(transform.position + translate);
			cube.InitCubeWithLocalPosition(localPos);
		}
	}

	public void TitleSpawnLineOfCube()
	{
		// The integer Range excludes its upper bound, so this returns 1 or 2.
		int cubeCount = UnityEngine.Random.Range (1, 3);

		if (cubeCount == 1)
		{
			// A single cube always sits in lane 1, on a randomly chosen side.
			int x = 1;
			int i = UnityEngine.Random.Range (0, 2) == 0 ? -1 : 1;

			CubeScript cube = GetInActiveCubeScript();
			var height = cube.GetComponent<Renderer>().bounds.size.y;

			var parent = transform.parent;
			var translate = parent.right.normalized;
			translate = translate * (x + 0.5f) * i;
			translate.y = height * 0.5f;
			var localPos = parent.InverseTransformPoint(transform.position + translate);
			cube.InitCubeWithLocalPosition(localPos);
		} 
		else
		{
			int counter = 0;
			for (int i = -1; i < 2; i += 2)
			{
				int x = 1;
				counter++;

				CubeScript cube = GetInActiveCubeScript();
				var height = cube.GetComponent<Renderer>().bounds.size.y;

				var parent = transform.parent;
				var translate = parent.right.normalized;
				translate = translate * (x + 0.5f) * i;
				translate.y = height * 0.5f;
				var localPos = parent.InverseTransformPoint(transform.position + translate);
				cube.InitCubeWithLocalPosition(localPos);
			}
		}
	}

	public void TutorialSpawnLineOfCube()
	{
		int tutCube = TutorialManager.Instance.tutorialMaxRowsCube;

		// Rows are replayed only while stored rows remain and demoPlay is set; TutorialManager can
		// lower tutorialMaxRowsCube, which makes a row replay again.
		if (TutorialManager.Instance.tutorialMaxRowsCube < TutorialManager.Instance.tutorialSpawnPoints.Count && 
			TutorialManager.Instance.demoPlay)
		{
			TutorialSpawnPoints row = TutorialManager.Instance.tutorialSpawnPoints [tutCube];

			var arr = new int[] { row.LeftPoint, row.RightPoint };

			int counter = 0;
			for (int i = -1; i < 2; i += 2) {
				var x = arr [counter];

				counter++;

				CubeScript cube = GetInActiveCubeScript ();
				var height = cube.GetComponent<Renderer> ().bounds.size.y;

				var parent = transform.parent;
				var translate = parent.right.normalized;
				translate = translate * (x + 0.5f) * i;
				translate.y = height * 0.5f;
				var localPos = parent.InverseTransformPoint (transform.position + translate);
				cube.InitCubeWithLocalPosition (localPos);
			}

			++TutorialManager.Instance.tutorialMaxRowsCube;

			// Once four rows have been counted, demoPlay is cleared and replay stops.
			if(TutorialManager.Instance.tutorialMaxRowsCube == 4) {
				TutorialManager.Instance.demoPlay = false;
			}
		}
	}

	int[] randomCubeLine() 
	{
		int[] arr = new int[2];
		for (int i = 0; i < 2; ++i) {
			int x = UnityEngine.Random.Range (0, 2);
			arr [i] = x;
		}

		// One immediate repeat of the previous row is allowed; for example, after (1,0), a second
		// (1,0) is kept, but a third one in a row is redrawn.
		if (arr [0] == lastLeft && arr [1] == lastRight) {
			if (SamelineCount < 1) { ++SamelineCount; } else {
				return randomCubeLine ();
			}
		} else { SamelineCount = 0; }


		return arr;
	}

	CubeScript GetInActiveCubeScript()
	{
		CubeScript cube;
		// The pool is first in, first out: the oldest inactive cube is reused first.
		if (inActiveCubes.Count > 0)
		{
			cube = inActiveCubes[0];
			inActiveCubes.RemoveAt(0);
			activeCubes.Add(cube);

			return cube;
		}
		else
		{
			var cubeObj = Instantiate(cubePrefab, transform.position, transform.rotation);
			// The cube is parented like the positions computed for it, which are in the parent's
			// local space.
			cubeObj.transform.SetParent(transform.parent);

			cube = cubeObj.GetComponent<CubeScript>();
			activeCubes.Add(cube);

			return cube;
		}
	}

	public void CubeOnInActive(GameObject obj)
	{
		CubeScript script = obj.GetComponent<CubeScript>();
		activeCubes.Remove(script);
		inActiveCubes.Add(script);

		++inactiveCount;
		// One point is added per two returned cubes, which is one two-cube row.
		if (inactiveCount >= 2)
		{
			inactiveCount = 0;
			GameManager.Instance.AddScore(1);
		}
	}
}
