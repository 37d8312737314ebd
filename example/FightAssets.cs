// Part of the player (the host): the arena and fighter placeholders that the fight loads.
using UnityEngine;

public static class FightAssets
{
	public static GameObject Fighter(string name) { return new GameObject(name); }
	public static GameObject Arena(string name) { return new GameObject(name); }
}
