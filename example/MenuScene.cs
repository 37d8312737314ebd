// Part of the player (the host): builds the scene's objects as blank placeholders.
using UnityEngine;

public static class MenuScene
{
	public static void Build()
	{
		SceneKit.Begin();
	}
}
