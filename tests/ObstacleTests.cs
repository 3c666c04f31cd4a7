/*
 * Puts each obstacle or bullet script into a small scene with only the objects it needs, then runs
 * time or moves the players and checks the positions, flags and clones that result. At and Xs read
 * positions by name. Xs sorts the x of every object with a given name, so clone counts and places
 * can be compared as arrays. Door builds a door with an animator, an audio source and a laser, and
 * Open tells whether it opened for a given animator parameter.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The obstacles and the players' bullets, each in a scene that holds only what the script looks up.
/// </summary>
public class ObstacleTests : Play {

	static Vector3 At(string name) {
		return Engine.Find (name).transform.position;
	}

	static float[] Xs(string name) {
		// Sorting makes the comparison independent of the order in which Engine.Objects lists the
		// clones.
		return Engine.Objects.Where (g => g.name == name).Select (g => g.transform.position.x).OrderBy (x => x).ToArray ();
	}

	static void Door<T>(string name, string tag, float x) where T : MonoBehaviour, new() {
		GameObject door = Box (name, x, 0, tag);
		door.AddComponent<Animator> ();
		door.AddComponent<AudioSource> ();
		((dynamic)door.AddComponent<T> ())._laser = Obj (name + "Laser");
	}

	static bool Open(string name, string parameter) {
		// A door counts as open only when its animator flag is set and its laser is hidden.
		return Engine.Find (name).GetComponent<Animator> ().GetBool (parameter) && !Engine.Find (name + "Laser").activeSelf;
	}

	[Fact]
	public void LaserDoorsOpenOnlyForThePlayerOfTheirColour() {
		Load ("DOORS", () => {
			Obj ("Base").AddComponent<Base> ();
			Door<Obs_6> ("BlueDoor", "BLaser", 10);
			Door<Obs_7> ("RedDoor", "RLaser", 20);
			Door<TInfo02> ("BlueSwitch", "BLaser", 30);
			Box ("R_Player", 0, 0, "R_Player");
			Box ("B_Player", -5, 0, "B_Player");
		});
		// Each player first reaches the doors of the other colour and nothing opens; then each
		// reaches its own colour and all three open.
		Move ("B_Player", 20);
		Move ("R_Player", 10);
		Move ("R_Player", 30);
		Assert.False (Open ("RedDoor", "RKopen") || Open ("BlueDoor", "BKopen") || Open ("BlueSwitch", "BKopen"));
		Move ("R_Player", 20);
		Move ("B_Player", 10);
		Move ("B_Player", 30);
		Assert.True (Open ("RedDoor", "RKopen") && Open ("BlueDoor", "BKopen") && Open ("BlueSwitch", "BKopen"));
	}

	[Fact]
	public void MovingLaserSwingsAndPulses() {
		Load ("LASER", () => {
			Obs_2 mover = Obj ("Mover").AddComponent<Obs_2> ();
			mover.pos_2 = new Vector3 (2, 0, 0);
			mover.laserObject = Obj ("Beam");
			mover.laserRateTime = 1;
		});
		// Mover is expected near x 1 at both one and three seconds, on its way between 0 and pos_2
		// at 2. With laserRateTime 1 the beam shows at 1 s, is off at 3 s and shows again at 5.5
		// s.
		Engine.Run (1f);
		Assert.InRange (At ("Mover").x, 0.9f, 1.1f);
		Assert.True (Engine.Find ("Beam").activeSelf);
		Engine.Run (2f);
		Assert.InRange (At ("Mover").x, 0.9f, 1.1f);
		Assert.False (Engine.Find ("Beam").activeSelf);
		Engine.Run (2.5f);
		Assert.True (Engine.Find ("Beam").activeSelf);
	}

	[Fact]
	public void SpinnerTurnsHalfATurnASecond() {
		Load ("SPIN", () => Obj ("Spinner").AddComponent<Obs_3> ());
		float z = Engine.Find ("Spinner").transform.eulerAngles.z;
		Engine.Run (1f);
		// The last argument is the number of decimal places, so the angles are compared to two
		// places.
		Assert.Equal (z + 180, Engine.Find ("Spinner").transform.eulerAngles.z, 2);
	}

	[Fact]
	public void TurretsFireAVolleyEachPeriodFromTheirSpawnPoints() {
		Load ("TURRETS", () => {
			Obs_4 pair = Obj ("Turret4").AddComponent<Obs_4> ();
			pair.Bullet_1 = Obj ("Left", -1).transform;
			pair.Bullet_2 = Obj ("Right", 1).transform;
			pair.Bullet_L = Engine.Prefab (Obj ("ShotL"));
			pair.Bullet_R = Engine.Prefab (Obj ("ShotR"));
			pair.L_Bullet_On = pair.R_Bullet_On = true;
			pair.mAttackRateTime = 1;
			Obs_9 cross = Obj ("Turret9").AddComponent<Obs_9> ();
			cross.Bullet_1 = Obj ("Muzzle", 5).transform;
			cross.Bullet_D = Engine.Prefab (Obj ("ShotD"));
			cross.Bullet_U = Engine.Prefab (Obj ("ShotU"));
			cross.D_Bullet_On = cross.U_Bullet_On = true;
			cross.mAttackRateTime = 1;
		});
		// With a one-second period, 1.1 s expects two clones from each prefab, all still at their
		// spawn point's x: -1 and 1 for Obs_4, and 5 for Obs_9.
		Engine.Run (1.1f);
		Assert.Equal (new[] { -1f, -1f }, Xs ("ShotL(Clone)"));
		Assert.Equal (new[] { 1f, 1f }, Xs ("ShotR(Clone)"));
		Assert.Equal (new[] { 5f, 5f }, Xs ("ShotD(Clone)"));
		Assert.Equal (new[] { 5f, 5f }, Xs ("ShotU(Clone)"));
	}

	[Fact]
	public void TurretBulletFliesAndBreaksOnGround() {
		Load ("BULLET", () => {
			Obs_5 bullet = Box ("Bullet", 0, 0).AddComponent<Obs_5> ();
			// With left and down set, the bullet moves 2 left and 2 down in 0.4 s, 5 units a
			// second on each axis, and turns 144 degrees, 360 a second.
			bullet.L_Bullet = bullet.D_Bullet = true;
			bullet._InstObject = Engine.Prefab (Obj ("Splash"));
			Box ("Ground", -5, -5, "Ground", true);
		});
		Vector3 start = At ("Bullet");
		float z = Engine.Find ("Bullet").transform.eulerAngles.z;
		Engine.Run (0.4f);
		Assert.Equal (start + new Vector3 (-2, -2, 0), At ("Bullet"));
		Assert.Equal (z + 144, Engine.Find ("Bullet").transform.eulerAngles.z, 2);
		// A second later it has reached the ground box at -5 and been destroyed, leaving the
		// splash clone between -5 and -4.4.
		Engine.Run (1f);
		Assert.Null (Engine.Find ("Bullet"));
		Assert.InRange (At ("Splash(Clone)").x, -5f, -4.4f);
	}

	[Fact]
	public void BlockDropsWhenAPlayerOnItsLayersIsBelow() {
		Load ("DROP", () => {
			GameObject block = Obj ("Block", 0, 5);
			block.AddComponent<Rigidbody2D> ().isKinematic = true;
			Obs_8 drop = block.AddComponent<Obs_8> ();
			drop.v_distance = 10;
			drop.layerMask = 1 << 8;
			Box ("R_Player", 0, 0, "R_Player");
		});
		// Physics2D.Step gives a kinematic body no gravity, so the block stays at y 5 while the
		// player's layer is outside the 1 << 8 mask; once the player is on layer 8 it is seen
		// below and the block falls.
		Engine.Run (0.5f);
		Assert.Equal (5f, At ("Block").y);
		Engine.Find ("R_Player").layer = 8;
		Engine.Run (0.5f);
		Assert.True (At ("Block").y < 4.5f);
	}

	[Fact]
	public void TimedBlocksSwitchEveryTwoSeconds() {
		Load ("TIMED", () => {
			GameObject a = Obj ("A");
			a.AddComponent<Animator> ();
			a.AddComponent<Obs_17> ().isOne = true;
			GameObject b = Obj ("B");
			b.AddComponent<Animator> ();
			b.AddComponent<Obs_18> ().isOne = false;
		});
		// A starts with OBS_67 set and B with OBS_69 clear; after 2.1 s both flip, and after 2 s
		// more they flip back.
		Animator a1 = Engine.Find ("A").GetComponent<Animator> (), b1 = Engine.Find ("B").GetComponent<Animator> ();
		Assert.True (a1.GetBool ("OBS_67") && !b1.GetBool ("OBS_69"));
		Engine.Run (2.1f);
		Assert.True (!a1.GetBool ("OBS_67") && b1.GetBool ("OBS_69"));
		Engine.Run (2f);
		Assert.True (a1.GetBool ("OBS_67") && !b1.GetBool ("OBS_69"));
	}

	[Fact]
	public void ObjectsAwakeWithinThirtyUnitsOfThePlayer() {
		Load ("ACTIVE", () => {
			// From the player at x 10, Near at 35 is 25 away and Far at 45 is 35 away, against a
			// reach of 30. Gone is destroyed before the first frame, and the rest of the list must
			// still be handled.
			Obj ("Activator").AddComponent<LSActive> ()._sObject = new[] { Obj ("Near", 35), Obj ("Far", 45), Obj ("Gone") };
			Obj ("R_Player", 10, 0, "R_Player");
		});
		Object.Destroy (Engine.Find ("Gone"));
		Engine.Run (0.1f);
		Assert.True (Engine.Find ("Near").activeSelf);
		Assert.False (Engine.Find ("Far").activeSelf);
		// At x 20 the player is 25 from Far, which then wakes.
		Move ("R_Player", 20);
		Assert.True (Engine.Find ("Far").activeSelf);
	}

	[Fact]
	public void PlayerBulletsSpawnOnSpawnAndGroundAndEndOnBlocks() {
		Load ("SHOTS", () => {
			// The red player faces left through the negative x scale.
			Obj ("R_Player", 0, 0, "R_Player").transform.localScale = new Vector3 (-1, 1, 1);
			GameObject splash = Engine.Prefab (Obj ("Splash"));
			string[] targets = { "Spawn", "Ground", "MBlok" };
			// Each i pairs a blue bullet at 10i and a red one at 100 + 10i with a target of the
			// i-th tag at the same x; the red side's targets are mirrored.
			for (int i = 0; i < 3; i++) {
				Box ("Blue" + i, 10 * i).AddComponent<B_BLUE> ()._InstObject = splash;
				Box ("Red" + i, 100 + 10 * i).AddComponent<B_RED> ()._InstObject = splash;
				Box (targets [i], 10 * i, 0, targets [i], true);
				Box (targets [i], 100 + 10 * i, 0, targets [i], true).transform.localScale = new Vector3 (-1, 1, 1);
			}
		});
		// Six bullets give four splashes. Blue on Spawn at 0 gives -0.5, blue on Ground gives 10,
		// red on the mirrored Spawn at 100 gives 99, and red on Ground gives 110. The two bullets
		// on MBlok end without a splash, and every bullet is gone.
		Assert.Equal (new[] { -0.5f, 10f, 99f, 110f }, Xs ("Splash(Clone)"));
		Assert.DoesNotContain (Engine.Objects, g => g.name.StartsWith ("Blue") || g.name.StartsWith ("Red"));
	}
}
