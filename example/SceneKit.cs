// Part of the player (the host): builds blank placeholder objects for the scenes, in the form the
// game's scripts expect them. Sprites are in world units of the 48 by 32 screen of Animation2D.
using System.Collections.Generic;
using UnityEngine;

public static class SceneKit
{
	static AnimationContainer container;
	static int count;

	/// <summary>Starts a scene: its AnimationContainer and Animate.</summary>
	public static void Begin()
	{
		container = new GameObject("AnimationContainer").AddComponent<AnimationContainer>();
		container.Animations = new AnimationContainer.Animation2DEventFrameInfo[0];
		new GameObject("Animate").AddComponent<Animate>();
	}

	public static GameObject Obj(string name, Transform parent, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static Renderer Quad(GameObject go)
	{
		Renderer r = go.AddComponent<Renderer>();
		r.sharedMaterial = new Material { name = go.name };
		return r;
	}

	/// <summary>
	/// A blank Animation2D of w by h units centred on (x, y), with frames frames in each event
	/// (one event "default" unless named).
	/// </summary>
	public static Animation2D Sprite(string name, Transform parent, float x, float y, float w = 6, float h = 3,
		int frames = 1, bool interactive = false, string[] events = null, float fps = 10, int flags = 0)
	{
		GameObject go = Obj(name, parent, x, y);
		go.active = false;
		Quad(go);
		Animation2D anim = go.AddComponent<Animation2D>();
		anim.AnimationName = name + "#" + (++count);
		anim.SceneDirectory = "scene";
		anim.Interactive = interactive;
		anim.ScaleX = anim.ScaleY = anim.Opacity = 1;
		anim.Forward = true;
		List<Animation2D.AnimationEvent> list = new List<Animation2D.AnimationEvent>();
		foreach (string e in events ?? new[] { "default" }) {
			Animation2D.Frame[] f = new Animation2D.Frame[frames];
			for (int i = 0; i < frames; i++)
				f[i] = new Animation2D.Frame(0, i.ToString(), 255, 1, 1, 0, (int)(w * 5), (int)(h * 5), null, 0, 0,
					(int)(w * 10), (int)(h * 10), w * 10, h * 10, 0, 0);
			list.Add(new Animation2D.AnimationEvent(e, fps, flags, f));
		}
		anim.StartEventName = list[0].Name;
		AnimationContainer.Animation2DEventFrameInfo info = new AnimationContainer.Animation2DEventFrameInfo(anim.AnimationName, anim.SceneDirectory);
		info.Textures = new Texture[] { new Texture { name = name } };
		info.Events = list.ToArray();
		container.AddAnimation(info);
		go.active = true;
		return anim;
	}

	public static Camera Camera(string name, Vector3 position, bool orthographic, string tag = "Untagged")
	{
		GameObject go = Obj(name, null, position.x, position.y, position.z);
		go.tag = tag;
		Camera c = go.AddComponent<Camera>();
		c.orthographic = orthographic;
		c.orthographicSize = 16;
		return c;
	}

	public static BoxCollider Box(GameObject go, Vector3 size)
	{
		BoxCollider b = go.AddComponent<BoxCollider>();
		b.size = size;
		return b;
	}

	public static TextMesh Text(string name, Transform parent, float x, float y)
	{
		return Obj(name, parent, x, y).AddComponent<TextMesh>();
	}

	public static AudioSource Sound(string name, Transform parent)
	{
		return Obj(name, parent).AddComponent<AudioSource>();
	}
}
