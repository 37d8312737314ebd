// Part of the player (the host): the arena and fighter placeholders that the fight loads.
using UnityEngine;

public static class FightAssets
{
	static readonly string[] clips = {
		"standing:1", "guard_start:0.3", "guard_loop:1", "guard_break:0.8",
		"left_jab:0.4", "right_jab:0.4", "left_hook:0.5", "right_hook:0.5",
		"left_super_punch:1.5", "right_super_punch:1.5", "super_power1:1.5", "super_power2:1.5", "super_power3:1.5",
		"avoid_left:0.5", "avoid_right:0.5", "walk_forward:0.4", "walk_back:0.4", "walk_left:0.4", "walk_right:0.4",
		"dmg_face_to_left:0.4", "dmg_face_to_right:0.4", "dmg_body_to_left:0.4", "dmg_body_to_right:0.4",
		"loosing:1.5", "loosing_left_face:1.5", "loosing_right_face:1.5", "loosing_left_body:1.5", "loosing_right_body:1.5",
		"victory:1.5" };

	/// <summary>
	/// A fighter facing +z: its clips, the parts that boxing and bokser find by name (the prefix is
	/// the fighter's name) and, on the tracked parts, box colliders with bokser. The direction
	/// markers' boxes are thin in y so the feet-height rays of boxing miss them.
	/// </summary>
	public static GameObject Fighter(string name)
	{
		GameObject go = new GameObject(name);
		Animation anim = go.AddComponent<Animation>();
		foreach (string c in clips) {
			string[] a = c.Split(':');
			anim.AddClip(new AnimationClip(float.Parse(a[1], System.Globalization.CultureInfo.InvariantCulture)), a[0]);
		}
		SceneKit.Obj(name + "Target", go.transform);
		SceneKit.Obj(name + "leftFake", go.transform);
		SceneKit.Obj(name + "rightFake", go.transform);
		foreach (string d in new[] { "forward", "back", "left", "right" })
			Part(go, name + d, 0, 0, 0, new Vector3(0.06f, 0.008f, 0.06f));
		Part(go, name + "Cap", 0, 0, 0, new Vector3(10, 60, 10));
		Part(go, name + "Body", 0, 0.12f, 0, new Vector3(0.16f, 0.14f, 0.1f));
		Part(go, name + "Head", 0, 0.3f, 0, new Vector3(0.1f, 0.1f, 0.1f));
		Part(go, name + "LHand", -0.07f, 0.22f, 0.08f, new Vector3(0.05f, 0.05f, 0.05f));
		Part(go, name + "RHand", 0.07f, 0.22f, 0.08f, new Vector3(0.05f, 0.05f, 0.05f));
		return go;
	}

	static void Part(GameObject fighter, string name, float x, float y, float z, Vector3 size)
	{
		GameObject part = SceneKit.Obj(name, fighter.transform, x, y, z);
		SceneKit.Box(part, size);
		part.AddComponent<bokser>();
	}

	/// <summary>A ring: four rope boxes named liny, their inner faces 1.1 from the middle.</summary>
	public static GameObject Arena(string name)
	{
		GameObject go = new GameObject(name);
		for (int i = 0; i < 4; i++) {
			float s = i < 2 ? 1 : -1;
			GameObject rope = SceneKit.Obj("liny", go.transform, i % 2 == 0 ? s * 1.25f : 0, 0.8f, i % 2 == 1 ? s * 1.25f : 0);
			SceneKit.Box(rope, i % 2 == 0 ? new Vector3(0.3f, 0.6f, 2.8f) : new Vector3(2.8f, 0.6f, 0.3f));
		}
		return go;
	}
}
