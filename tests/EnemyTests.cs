/*
 * Runs the enemy scripts SM03 to SM06 in scenes named after them and checks where each moves, what
 * it shows and what it fires. Enemy<T> builds the shared setup: a player on layer 8, and an enemy
 * whose fields are filled in through dynamic. The generic helpers below run one scenario for each
 * type. Time passes through Engine.Run and Engine.Frame, and positions and shots are read back by
 * object name, so every check depends on the names given in the setup.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The enemies SM03 to SM06: patrol or guard, sight by ray, chase, shots and punches, and hits.
/// </summary>
public class EnemyTests : Play {

	/// <summary>
	/// Looks the enemy up by name on each call, so it throws once the enemy is destroyed; the death
	/// check uses Engine.Find directly for that reason.
	/// </summary>
	static float X() {
		return Engine.Find ("Enemy").transform.position.x;
	}

	/// <summary>
	/// Engine.Find gives null until a shot exists, which the Assert.Null checks rely on, so this is
	/// called only once a shot is expected.
	/// </summary>
	static Vector2 ShotVelocity() {
		return Engine.Find ("Shot(Clone)").GetComponent<Rigidbody2D> ().velocity;
	}

	/// <summary>
	/// Reads activeSelf, which ignores the parents, unlike MenuTests' Shown, which reads
	/// activeInHierarchy.
	/// </summary>
	static bool Shown(string name) {
		return Engine.Find (name).activeSelf;
	}

	/// <summary>
	/// An enemy at x that sees layer 8, where the player stands, with its prefabs and attack points.
	/// </summary>
	static T Enemy<T>(float x, float player) where T : MonoBehaviour, new() {
		// Layer 8 matches the 1 << 8 mask set below; Physics2D.Raycast keeps a collider only when
		// its layer bit is in the mask, so a player on another layer is never seen.
		Box ("R_Player", player, 0, "R_Player").layer = 8;
		GameObject e = Box ("Enemy", x);
		e.AddComponent<Animator> ();
		e.AddComponent<SpriteRenderer> ();
		T enemy = e.AddComponent<T> ();
		// T is generic, so the fields are set through dynamic and bound by name at run time; a
		// field that T lacks throws a RuntimeBinderException instead of failing to compile.
		dynamic d = enemy;
		// Two health points are what StunThenTwoRedHits removes with its two red hits.
		d.sHealth = 2;
		d.layerMask = (LayerMask)(1 << 8);
		GameObject shot = Obj ("Shot");
		// With zero gravity scale, Physics2D.Step adds nothing to the shot's velocity, so
		// ShotVelocity reads the value the enemy set.
		shot.AddComponent<Rigidbody2D> ().gravityScale = 0;
		d._InstBullet = Engine.Prefab (shot);
		GameObject ghost = Obj ("Ghost");
		// Physics2D.Step neither accelerates nor moves a kinematic body, so the ghost's upward
		// speed can still be read after frames run.
		ghost.AddComponent<Rigidbody2D> ().isKinematic = true;
		d._InstDeahtGhost = Engine.Prefab (ghost);
		GameObject muzzle = Obj ("Muzzle", x);
		muzzle.transform.parent = e.transform;
		// SM03 and SM04 take a single attack transform; SM05 and SM06 take a shot point, a fist
		// and two punch objects.
		if (enemy is SM03 || enemy is SM04) {
			d._mAttack = muzzle.transform;
		} else {
			d._mAttack_2 = muzzle.transform;
			d._mAttack_1 = Obj ("Fist");
			d._punch_L = Obj ("PunchL");
			d._punch_R = Obj ("PunchR");
			// The punch objects start hidden, so Shown reports a punch only once the enemy shows
			// it.
			d._mAttack_1.SetActive (false);
			d._punch_L.SetActive (false);
			d._punch_R.SetActive (false);
		}
		return enemy;
	}

	/// <summary>
	/// Moves on frame by frame and gives the farthest x the enemy reached.
	/// </summary>
	static float FarthestX(float seconds) {
		// Starting from the current x means a run that only moves left still returns the starting
		// point.
		float farthest = X ();
		// The bound is a float quotient, so a quotient of 100 runs 100 frames and 100.5 runs 101.
		for (int i = 0; i < seconds / Engine.FrameTime; i++) {
			Engine.Frame ();
			farthest = Math.Max (farthest, X ());
		}
		return farthest;
	}

	[Fact]
	public void SM03PatrolsThenChasesWhatItSeesAndShoots() {
		Load ("SM03", () => {
			SM03 e = Enemy<SM03> (0, 10);
			e.transform.localScale = new Vector3 (-1, 1, 1);
			e.pos_1 = 3;
			e.pos_2 = -3;
			e.hDistance = 20;
		});
		// After one second the enemy is expected near x -2, on its way toward pos_2 at -3. By 2.5
		// s its Animator speed reads 2 with no shot yet, and by 5 s it stands near x 5 with a shot
		// fired.
		Engine.Run (1f);
		Assert.InRange (X (), -2.1f, -1.9f);
		Engine.Run (1.5f);
		Assert.Equal (2f, Engine.Find ("Enemy").GetComponent<Animator> ().speed);
		Assert.Null (Engine.Find ("Shot(Clone)"));
		Engine.Run (2.5f);
		Assert.InRange (X (), 5f, 5.1f);
		Assert.Equal (new Vector2 (5, 0), ShotVelocity ());
	}

	[Fact]
	public void SM04GuardsChasesUpToItsLimitAndShootsWhenClose() {
		Load ("SM04", () => {
			SM04 e = Enemy<SM04> (0, 12);
			e.hDistance = 20;
			e.followRight = true;
			e.limitFollowPos = 3;
		});
		// The peak is kept because the enemy is expected to stop near limitFollowPos 3 and then
		// head back; the next check sees that as an x at least half a unit below the peak.
		float farthest = FarthestX (2f);
		Assert.InRange (farthest, 3f, 3.1f);
		Assert.True (X () < farthest - 0.5f);
		Assert.Null (Engine.Find ("Shot(Clone)"));
		// With the player at x 4, a unit past the limit, a shot is expected within two seconds.
		Move ("R_Player", 4);
		Engine.Run (2f);
		Assert.Equal (new Vector2 (5, 0), ShotVelocity ());
	}

	[Fact]
	public void SM05ShootsFromHomePunchesCloseAndKeepsItsLimit() {
		Load ("SM05", () => {
			SM05 e = Enemy<SM05> (0, 6);
			e.hDistance_F = 3;
			e.hDistance_I = 10;
			e.followRight = true;
			e.limitFollowPos = 0.3f;
		});
		// From x 0, the player at 6 lies beyond hDistance_F 3 but inside hDistance_I 10, where a
		// shot is expected. At 1.5 only the right punch shows, and 0.2 s later it has ended.
		Engine.Run (0.5f);
		Assert.Equal (new Vector2 (7, 5.6f), ShotVelocity ());
		Engine.Find ("R_Player").transform.position = new Vector3 (1.5f, 0, 0);
		Engine.Run (0.1f);
		Assert.True (Shown ("PunchR") && Shown ("Fist") && !Shown ("PunchL"));
		Engine.Run (0.2f);
		Assert.False (Shown ("PunchR") || Shown ("Fist"));
		// At 2.8 the player is still inside hDistance_F, yet the enemy must not pass
		// limitFollowPos 0.3.
		Engine.Find ("R_Player").transform.position = new Vector3 (2.8f, 0, 0);
		Assert.InRange (FarthestX (1f), 0.3f, 0.4f);
	}

	[Fact]
	public void SM06PatrolsThrowsAtRangeAndPunchesClose() {
		Load ("SM06", () => {
			SM06 e = Enemy<SM06> (0, 5);
			e.pos_1 = 3;
			e.pos_2 = -3;
			e.hDistance_F = 3;
			e.hDistance_I = 10;
		});
		Engine.Run (1f);
		Assert.InRange (X (), -2.1f, -1.9f);
		Assert.Equal (new Vector2 (7, 5.6f), ShotVelocity ());
		// The player is placed 1.5 ahead of wherever the patrol left the enemy, inside hDistance_F
		// 3.
		Engine.Find ("R_Player").transform.position = new Vector3 (X () + 1.5f, 0, 0);
		Engine.Run (0.1f);
		Assert.True (Shown ("PunchR") && Shown ("Fist"));
	}

	/// <summary>
	/// A blue bullet stuns for a second; red bullets flash the enemy and the last one leaves the
	/// death ghost.
	/// </summary>
	static void StunThenTwoRedHits<T>() where T : MonoBehaviour, new() {
		// A player at x 100 is out of sight, so only the bullets act on the enemy.
		Load (typeof (T).Name, () => Enemy<T> (0, 100));
		Animator anim = Engine.Find ("Enemy").GetComponent<Animator> ();
		SpriteRenderer sprite = Engine.Find ("Enemy").GetComponent<SpriteRenderer> ();
		Box ("Blue", 0, 0, "B_Bullet");
		// The checks at 0.9 s and 1.1 s fall on either side of the one-second stun.
		Engine.Run (0.9f);
		Assert.True (anim.GetBool ("B_IBreak"));
		Engine.Run (0.2f);
		Assert.False (anim.GetBool ("B_IBreak"));

		Box ("Red", 0, 0, "R_Bullet");
		Engine.Run (0.1f);
		Assert.Equal (0f, sprite.color.g);
		// Physics2D.Step sends a trigger enter only when a pair starts to overlap, so the red
		// bullet must leave and come back to hit again; once it has moved away the flash has ended
		// and green is back at 1.
		Move ("Red", 50);
		Assert.Equal (1f, sprite.color.g);
		Move ("Red", 0);
		// The second red hit takes health from 2 to 0: the enemy is gone and the ghost clone
		// carries an upward speed of 5.
		Assert.Null (Engine.Find ("Enemy"));
		Assert.Equal (5f, Engine.Find ("Ghost(Clone)").GetComponent<Rigidbody2D> ().velocity.y);
	}

	/// <summary>
	/// With the red player behind and the blue one ahead in sight, the enemy chases the blue one.
	/// </summary>
	static void ChasesThePlayerItSees<T>() where T : MonoBehaviour, new() {
		Load (typeof (T).Name, () => {
			// The red player at -20 is behind the enemy, and the blue one at 8 is ahead within the
			// sight distance of 10, both on layer 8; x > 1 after half a second shows a move toward
			// the blue one.
			dynamic d = Enemy<T> (0, -20);
			if (d is SM03 || d is SM04) {
				d.hDistance = 10;
			} else {
				d.hDistance_F = 10;
			}
			Box ("B_Player", 8, 0, "B_Player").layer = 8;
		});
		Engine.Run (0.5f);
		// The type name in the message tells which enemy failed, since one fact runs all four.
		Assert.True (X () > 1f, typeof (T).Name);
	}

	[Fact]
	public void EveryEnemyChasesThePlayerItSees() {
		ChasesThePlayerItSees<SM03> ();
		ChasesThePlayerItSees<SM04> ();
		ChasesThePlayerItSees<SM05> ();
		ChasesThePlayerItSees<SM06> ();
	}

	/// <summary>
	/// The enemy chases, punches, and turns when the player leaves its sight; the punch still ends.
	/// </summary>
	static void TurnsMidPunchAndEndsIt<T>() where T : MonoBehaviour, new() {
		// The 50-frame cap stops the loop if no punch ever shows, and the assert after it then
		// fails.
		Load (typeof (T).Name, () => ((dynamic)Enemy<T> (0, 3)).hDistance_F = 5);
		for (int i = 0; i < 50 && !Shown ("PunchR"); i++) {
			Engine.Frame ();
		}
		Assert.True (Shown ("PunchR"));
		// Moving the player to x 50 puts it beyond hDistance_F 5 so the enemy turns; both punch
		// objects must be hidden right after that move.
		Move ("R_Player", 50);
		Assert.False (Shown ("PunchR") || Shown ("PunchL"), typeof (T).Name);
	}

	[Fact]
	public void PunchersEndThePunchAfterTurning() {
		TurnsMidPunchAndEndsIt<SM05> ();
		TurnsMidPunchAndEndsIt<SM06> ();
	}

	[Fact]
	public void EveryEnemyIsStunnedByBlueAndFallsToTwoRedHits() {
		StunThenTwoRedHits<SM03> ();
		StunThenTwoRedHits<SM04> ();
		StunThenTwoRedHits<SM05> ();
		StunThenTwoRedHits<SM06> ();
	}
}
