using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The fight camera (cameraFollow) and the tilt camera (CameraScrolling).</summary>
public class CameraTests
{
	StringWriter o = new StringWriter();
	static boxing Box { get { return Camera.main.GetComponent<boxing>(); } }
	static Transform Cam { get { return Camera.main.transform; } }
	static Transform Target { get { return Camera.main.GetComponent<cameraFollow>().target; } }
	static float Flat(Vector3 a, Vector3 b) { a.y = b.y; return Vector3.Distance(a, b); }
	static float Angle(float from, float to) { return ((to - from) % 360 + 540) % 360 - 180; }

	/// <summary>The camera's turn in degrees over one frame.</summary>
	static float Turn(Player p)
	{
		float y = Cam.eulerAngles.y;
		p.Frames(1);
		return Angle(y, Cam.eulerAngles.y);
	}

	[Fact]
	public void OrbitsTheRingThenFramesBothFightersThenOrbitsTheWinner()
	{
		Player p = FightSetup.Load(o, 2, 6, 1);
		p.Run("wait 3");
		Assert.Equal(5.5f, Flat(Cam.position, Target.position), 3);
		Assert.Equal(1.8f, Turn(p), 2);
		FightSetup.Until(p, () => Box.gameStart);
		p.Run("wait 3");
		Vector3 a = Box.player.transform.position, b = Box.player2.transform.position;
		Assert.Equal(new Vector3((a.x + b.x) / 2, 0.78f, (a.z + b.z) / 2), Target.position);
		Assert.Equal(Flat(a, b) / 2 + 0.47f, Flat(Cam.position, Target.position), 3);
		Assert.Equal(0, Angle(Box.player.transform.eulerAngles.y - 78, Cam.eulerAngles.y), 1);
		Camera.main.GetComponent<gui_box>().HpBarRight.localScale = new Vector3(0.06f, 1, 1);
		FightSetup.Until(p, () => !Box.pl2GuardState);
		p.Run("tap 2\nreach GerLHand BraHead\nreach GerLHand GerTarget\nwait 3");
		Assert.True(Flat(Target.position, a) < 0.02f);
		Assert.Equal(1.3f, Flat(Cam.position, Target.position), 2);
		Assert.Equal(-2, Turn(p), 1);
	}

	/// <summary>Story stage 0 (and 3) fights in the light ring, stage 2 (and 5) in the abstract one, orbited lower.</summary>
	[Theory]
	[InlineData(0, 4.5f, 2.4f)]
	[InlineData(2, 5f, 1.1f)]
	public void BeforeTheFightTheOrbitKeepsItsArenasDistanceAndHeight(int stage, float distance, float height)
	{
		Player p = FightSetup.Load(o, 2, 6, 0, stage);
		p.Run("wait 4");
		Assert.Equal(distance, Flat(Cam.position, Target.position), 3);
		Assert.Equal(height, Cam.position.y, 2);
	}

	[Fact]
	public void ASpecialNarrowsTheViewInSlowMotionAndWidensItAfter()
	{
		Player p = FightSetup.Load(o, 0, 1);
		FightSetup.Until(p, () => Box.gameStart && !Box.pl2GuardState);
		Camera.main.GetComponent<gui_box>().licznikSuperMoveLeft = 5;
		p.Run("tap 2\nreach MexLHand JapHead\nreach MexLHand MexTarget\ntap superComboButton\nwait 1.05");
		Assert.Equal(0.09f, Time.timeScale);
		p.Run("wait 1");
		Assert.InRange(Camera.main.fieldOfView, 50, 55);
		p.Run("wait 2");
		Assert.Equal(60, Camera.main.fieldOfView, 1);
	}

	/// <summary>
	/// The camera springs a tenth of the way each frame (1/30 s times 3) to the target plus offset plus
	/// the distance along z, which a sideways tilt moves by up to 4.
	/// </summary>
	[Fact]
	public void TheTiltCameraSpringsAfterItsTargetAlongZAndATiltShiftsItsDistance()
	{
		Player p = new Player(o);
		p.Start();
		Transform target = new GameObject("target").transform;
		CameraScrolling c = new GameObject("tiltCamera").AddComponent<CameraScrolling>();
		c.target = target; c.defaultDistance = -5; c.offset = new Vector3(0, 2, 0);
		p.Frames(1);
		Assert.Equal(new Vector3(0, 0.2f, -0.5f), c.transform.position);
		p.Run("wait 5");
		Assert.Equal(new Vector3(0, 2, -5), c.transform.position);
		Assert.Equal(c.transform.forward, (target.position - c.transform.position).normalized);
		target.position = new Vector3(0, 0, 10);
		p.Run("tilt 0.5 0");
		Assert.Equal(-5 + 0.1f * 12, c.transform.position.z, 3);
		p.Run("wait 3");
		Assert.Equal(7, c.transform.position.z, 2);
		p.Run("tilt 3 0\nwait 3");
		Assert.Equal(9, c.transform.position.z, 2);
		// A saved sensitivity above the default 0.5 widens the shift by the difference.
		PlayerPrefs.All["sensivity"] = 1f;
		CameraScrolling d = new GameObject("tiltCamera2").AddComponent<CameraScrolling>();
		d.target = target; d.defaultDistance = -5;
		p.Run("wait 5");
		Assert.Equal(9.5f, d.transform.position.z, 2);
	}
}
