// Part of the player (the host): the placeholder assets that the scripts load by path. Sounds are
// silent clips of a few seconds, textures and materials are blank, and the arenas and fighters
// come from FightAssets.
using System.Collections.Generic;
using UnityEngine;

public static class Assets
{
	static Dictionary<string, Object> cache = new Dictionary<string, Object>();

	public static Object Load(string path)
	{
		Object o;
		if (cache.TryGetValue(path, out o) && o) return o;
		if (path.StartsWith("sounds/")) o = new AudioClip(path, 3);
		else if (path.StartsWith("credits/")) o = new Texture { name = path };
		else if (path.StartsWith("comic_story/Materials/")) o = new Material { name = path, mainTexture = new Texture { name = path } };
		else if (path.StartsWith("PrefPlayers/")) o = Engine.Asset(() => FightAssets.Fighter(path.Substring(12)));
		else if (path.StartsWith("areny/")) o = Engine.Asset(() => FightAssets.Arena(path.Substring(6)));
		return cache[path] = o;
	}
}
