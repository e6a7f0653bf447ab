/*
 * Drives whole race and menu scenes through the GameTest helpers and checks scenery, cameras, the
 * turret and checkpoint counting by reading back meshes, transforms, materials and object names.
 * Each test sets prefs or input first, then advances time with Play.Seconds or Play.Frames so
 * scripts get their updates before the asserts read the result. Most tests end with
 * NoScriptErrors, so a passing assert cannot hide an exception logged during the run.
 */
using UnityEngine;
using Xunit;

public class SceneryTests : GameTest {
	[Fact]
	public void SceneryBuildsTheDomeCombinesMeshesAndFollowsThePlayer() {
		PlayerPrefs.SetInt("FXEnabled", 1);
		Race();
		GameObject player = Play.Player();

		// The dome: 8 rings of 18 vertices and 7 rows of quads, centred under the player.
		Mesh dome = Scenes.Get<MeshFilter>("Sky Dome").mesh;
		// 8 rings of 18 vertices give 144.
		Assert.Equal(8 * 18, dome.vertices.Length);
		// 7 gaps between 8 rings, 17 quads per ring (18 vertices leave 17 gaps, with no wrap back
		// to the first), 6 indices per quad: 7 * 17 * 6 = 714.
		Assert.Equal(7 * 17 * 6, dome.triangles.Length);
		Assert.Equal(player.transform.position.x, Scenes.Get("Sky Dome").transform.position.x, 3);
		// The dome tracks the player only horizontally; its height stays at 0.
		Assert.Equal(0f, Scenes.Get("Sky Dome").transform.position.y);

		Mesh trees = Scenes.Get<MeshFilter>("Trees").mesh;
		// Nine vertices indexed 0 to 8 in order mean three separate triangles copied into one
		// combined mesh.
		Assert.Equal(9, trees.vertices.Length);
		Assert.Equal(new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8 }, trees.triangles);
		Assert.Equal(new Vector3(-130, 0, 150), trees.vertices[6]);
		// The source tree's renderer is off and only the combined "Trees" renderer draws, so
		// nothing appears twice.
		Assert.False(Scenes.Get<Renderer>("Tree 0").enabled);
		Assert.True(Scenes.Get<Renderer>("Trees").enabled);

		float offset = Scenes.Get<Renderer>("Billboard").material.GetTextureOffset("_MainTex").x;
		Play.Seconds(1f);
		// The texture offset must grow by about 8 per second; the one-decimal tolerance absorbs
		// frame timing.
		Assert.Equal(offset + 8f, Scenes.Get<Renderer>("Billboard").material.GetTextureOffset("_MainTex").x, 1);
		float spin = Scenes.Get("Nitro").transform.eulerAngles.y;
		Scenes.Get("Nitro").SendMessage("OnBecameInvisible");
		Play.Seconds(1f);
		// Once told it is invisible, Nitro stops spinning, so one more second leaves its angle
		// unchanged.
		Assert.Equal(spin, Scenes.Get("Nitro").transform.eulerAngles.y, 3);
		// The frozen angle is 35 degrees per second at the time one second ago, wrapped at 360. At
		// Time.time 11, Repeat(10, 10.29) is 10, and 10 * 35 gives 350.
		Assert.Equal(Mathf.Repeat(Time.time - 1f, 360f / 35f) * 35f, spin, 0);
		Vector3 toCamera = Camera.main.transform.position - Scenes.Get("Nitro Glow").transform.position;
		// A dot product of 1 means the glow's forward axis points straight at the main camera.
		Assert.Equal(1f, Vector3.Dot(toCamera.normalized, Scenes.Get("Nitro Glow").transform.forward), 2);
		Assert.Equal(player.transform.position + new Vector3(0, 5, 0), Scenes.Get("Player Light").transform.position);

		Assert.Equal(Color.gray, Scenes.Get<Renderer>("Brake Light").material.color);
		Input.SetAxis("Fire1", 1f);
		Play.Frames(1);
		// One frame with Fire1 held turns the brake light from gray to white.
		Assert.Equal(Color.white, Scenes.Get<Renderer>("Brake Light").material.color);

		// With effects on, a checkpoint shows its effect on the overlay.
		Assert.Empty(Scenes.Get("Game Overlay").GetComponentsInChildren<ParticleSystem>());
		// RaceUntil keeps racing until the first checkpoint counts or 5 seconds pass.
		RaceUntil(() => Scenes.Get<ranking>("LevelControl").GetCheckpoints() == 1, 5f);
		Assert.Single(Scenes.Get("Game Overlay").GetComponentsInChildren<ParticleSystem>());
		NoScriptErrors();
	}

	[Fact]
	public void TheMenuCameraFollowsTheMenuButtonsAndTheFlyCamFollowsItsPath() {
		Menu();
		carselection cam = Scenes.Get<carselection>("Main Camera");
		Play.Click("Play");
		Play.Click("Rider 1 Pick");
		Assert.Same(Scenes.Get("Bike Stand 1").transform, cam.target);
		Play.Click("Bike 1 Back");
		Play.Click("Rider 1 Back");
		// Backing out of both rider and bike screens returns the camera to the menu stand.
		Assert.Same(Scenes.Get("Menu Stand").transform, cam.target);
		ToLevels();
		Assert.Same(Scenes.Get("Level Stand 1").transform, cam.target);
		Play.Seconds(3f);
		Vector3 stand = Scenes.Get("Level Stand 1").transform.position;
		// After 3 seconds the camera has settled 10 units before the stand on z and looks straight
		// at it.
		Assert.Equal(stand.z - 10f, cam.transform.position.z, 0);
		Assert.Equal(1f, Vector3.Dot((stand - cam.transform.position).normalized, cam.transform.forward), 2);
		cam.whichcar = 4;
		cam.carselections();
		// A car index of 4 is brought back to 1 by carselections.
		Assert.Equal(1, cam.whichcar);
		cam.whichlevel = 0;
		cam.levelselections();
		// With whichlevel 0, levelselections moves the target to Level Stand 2.
		Assert.Same(Scenes.Get("Level Stand 2").transform, cam.target);
		Scenes.Get("Level 1 Race").SendMessage("OnClick");
		Assert.Same(Scenes.Get("Loading Stand").transform, cam.target);

		Race();
		Transform fly = Scenes.Get("Fly Camera").transform;
		Assert.Equal(5, WaypointCam.waypoints.Length);
		Vector3 start = fly.position;
		Play.Seconds(2f);
		// Two seconds along the waypoint path cover 30 to 40 units.
		Assert.InRange((fly.position - start).magnitude, 30f, 40f);
		NoScriptErrors();
	}

	[Fact]
	public void TheTurretFiresOnGAndBulletsSparkOnTheWall() {
		Race();
		Input.ReleaseKey("g");
		Play.Frames(1);
		GameObject bullet = GameObject.Find("Bullet(Clone)");
		Assert.NotNull(bullet);
		// Releasing "g" spawns a bullet moving at 50 units per second along z.
		Assert.Equal(50f, bullet.rigidbody.velocity.z, 1);
		Play.Seconds(0.5f);
		Assert.NotNull(GameObject.Find("Sparks(Clone)"));
		Play.Seconds(2f);
		// By 2.5 seconds after firing, the bullet has been removed.
		Assert.Null(GameObject.Find("Bullet(Clone)"));
		NoScriptErrors();
	}

	[Fact]
	public void ACheckpointCubeIsCountedOnceByRenaming() {
		Race(1, true);
		// The AI cars stop chasing the player, so the player's run to the cube is not knocked off
		// course.
		foreach (string name in new string[] { "Racer 1", "Racer 2", "Parked Car" }) Scenes.Get<ACComputerControl>(name).canTargetPlayer = false;
		GameObject cube = Scenes.Get("Cube1");
		Assert.True(RaceUntil(() => cube.name == "Cube2", 40f));

		// With the track's cube, 19 more make the lap's 20, so the next lap counts "Cube2" cubes.
		ACComputerCheckpoints counter = Scenes.Get<ACComputerCheckpoints>("Racer 1");
		// Each call gets its own new collider; nineteen "Cube1" hits complete the lap's count.
		for (int i = 0; i < 19; i++) counter.OnTriggerEnter(new GameObject("Cube1").AddComponent<BoxCollider>());
		GameObject next = new GameObject("Cube2");
		counter.OnTriggerEnter(next.AddComponent<BoxCollider>());
		// A counted cube is renamed to the next number, so the same cube cannot count twice in a
		// lap.
		Assert.Equal("Cube3", next.name);
		NoScriptErrors();
	}

	[Fact]
	public void TheDomeGetsItsTrianglesOnAFreshMeshAndOnARebuild() {
		GameObject go = new GameObject("Dome");
		go.AddComponent<MeshFilter>();
		SkyDomeManager dome = go.AddComponent<SkyDomeManager>();
		dome.radius = 10;
		dome.divisionsAround = 7;
		dome.divisionsUp = 3;
		dome.CalculateDome();
		// An odd count of 7 is stored back as 6.
		Assert.Equal(6, dome.divisionsAround);
		// 3 divisions up give 2 rows, each of 7 quads at 6 indices: 84.
		Assert.Equal(2 * 7 * 6, go.GetComponent<MeshFilter>().mesh.triangles.Length);
		dome.radius = 20;
		dome.divisionsUp = 5;
		dome.CalculateDome();
		// The rebuild replaces the triangles: 5 divisions up give 4 rows and 168 indices.
		Assert.Equal(4 * 7 * 6, go.GetComponent<MeshFilter>().mesh.triangles.Length);
		// The first vertex sits at the new radius height, so vertices are rebuilt too, not just
		// triangles.
		Assert.Equal(20f, go.GetComponent<MeshFilter>().mesh.vertices[0].y, 3);
	}
}
