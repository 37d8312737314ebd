/*
 * Keeps a scene-wide list of 2D animation records, each keyed by animation name plus scene
 * directory and holding textures and events. A static accessor finds the one component in the
 * scene. Lookup, add and remove all use the linear FindAnimation search, so the name-and-scene
 * pair is what makes a record unique. The array is replaced rather than resized on each add or
 * remove. Further helpers go from a record to an event, and from an event to a frame by name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Animation2D/AnimationContainer")]
public class AnimationContainer : MonoBehaviour {

  private static AnimationContainer instance = null;

  public static AnimationContainer Instance {
    get {
      // The first component found is cached, but inside the editor the scene is searched again on
      // every access; when none exists a message is logged and null is returned.
      if(instance == null || Application.isEditor){
        instance = FindObjectOfType(typeof(AnimationContainer)) as AnimationContainer;
        if(instance == null){
          Debug.Log("[AnimationContainer] Cannot find script");
        }
      }
      return instance;
    }
  }
  
  [Serializable]
  public class Animation2DEventFrameInfo 
  {
	  public string AnimationName;
	  public string SceneDirectory;
	  public Texture[] Textures;
	  public Animation2D.AnimationEvent[] Events;
	  
	  public Animation2DEventFrameInfo(){
	  }
	  public Animation2DEventFrameInfo(string annName, string scene){AnimationName = annName; SceneDirectory = scene;}
	  
	  /// <summary>
	  /// Array Clone copies only the arrays, so the new record shares the same Texture and event
	  /// objects with src.
	  /// </summary>
	  public Animation2DEventFrameInfo(Animation2DEventFrameInfo src){
		  AnimationName= src.AnimationName;
		  SceneDirectory = src.SceneDirectory;
		  Textures = src.Textures.Clone() as Texture[];
		  Events = src.Events.Clone() as Animation2D.AnimationEvent[];
	  }
	  
	  /// <summary>
	  /// Equality ignores textures and events; GetHashCode concatenates the same two strings, so
	  /// hashing agrees with it.
	  /// </summary>
	  public override bool Equals (object obj)
	  {
		  Animation2DEventFrameInfo Info = obj as Animation2DEventFrameInfo;
		  if(Info == null)return false;
		  return Info.AnimationName == this.AnimationName && Info.SceneDirectory == this.SceneDirectory;
	  }
	  
	  public override int GetHashCode ()
	  {
		  return (this.AnimationName + this.SceneDirectory).GetHashCode();
	  }
  }
  
  public Animation2DEventFrameInfo[] Animations;
  
  public Animation2DEventFrameInfo FindAnimation(string animationName, string sceneDirectory){
    for(int i=0;i<this.Animations.Length;i++){
      if(this.Animations[i].AnimationName == animationName && this.Animations[i].SceneDirectory == sceneDirectory){
        return this.Animations[i];
      }
    }
	  return null;
  }
  
  /// <summary>
  /// On a match both arrays are handed out through the ref parameters; otherwise evt and texs keep
  /// their values.
  /// </summary>
  public bool FindAnimation(string animationName, string sceneDirectory, ref Animation2D.AnimationEvent[] evt, ref Texture[] texs){
    Animation2DEventFrameInfo info = FindAnimation(animationName, sceneDirectory);
    if(info != null){
      evt = info.Events;
      texs = info.Textures;
      return true;
    }
    return false;
  }
  
  /// <summary>
  /// Keeps each record's name, scene and events, dropping only textures.
  /// </summary>
  public void ClearSerializedAnimations(){
		for(int i=0;i<this.Animations.Length;i++){
			this.Animations[i].Textures = new Texture[0];
		}
  }
  public void AddAnimation(Animation2DEventFrameInfo animInfo){
		// A record with an existing name and scene pair is ignored, so the first one added wins.
		if(HasAnimation(animInfo)) return;
		Animation2DEventFrameInfo[] n = new Animation2DEventFrameInfo[this.Animations.Length+1];
		this.Animations.CopyTo(n, 0);
		n[this.Animations.Length] = animInfo;
		this.Animations = n;
  }
  public bool HasAnimation(Animation2DEventFrameInfo info){
		return HasAnimation(info.AnimationName, info.SceneDirectory);
  }
  public bool HasAnimation(string animationName, string sceneDirectory){
		return !(FindAnimation(animationName, sceneDirectory) == null);
  }
  public void RemoveAnimation(string animationName, string sceneDirectory){
	    Animation2DEventFrameInfo info = FindAnimation(animationName, sceneDirectory);
	    if(info!=null){
			Animation2DEventFrameInfo[] newer = new Animation2DEventFrameInfo[this.Animations.Length-1];
			// IndexOf uses Equals, so it matches by name and scene. With five entries and index 2,
			// two items are copied first, then 5-2-1=2 items from index 3 shift down to index 2.
			int index = Array.IndexOf(this.Animations, info);
			if(index > 0)Array.Copy(this.Animations, newer, index);
			if (index < this.Animations.Length - 1)
			{
				int restCount = this.Animations.Length - index - 1;
				Array.Copy(this.Animations, index + 1, newer, index, restCount);
			}
			this.Animations = newer;	
	    }
  }
  public void RemoveAnimation(Animation2DEventFrameInfo info){
		RemoveAnimation(info.AnimationName, info.SceneDirectory);
  }
  
  public void RemoveAll(){
		this.Animations = new Animation2DEventFrameInfo[0];
  }
  
  public Animation2DEventFrameInfo CloneAnimation(Animation2DEventFrameInfo animInfo, string newName){
		Animation2DEventFrameInfo info = new Animation2DEventFrameInfo(animInfo);
		info.AnimationName = newName;
		return info;
  }
  
  public Animation2DEventFrameInfo FindAnimationInfo(Animation2D anim){
	  if(anim == null)return null;
	    return FindAnimation(anim.AnimationName, anim.SceneDirectory);
  }
  /// <summary>
  /// The loop never stops early, so the last event with that name is returned, or null if none
  /// matches.
  /// </summary>
  public Animation2D.AnimationEvent FindAnimationEvent(Animation2DEventFrameInfo info, string eventName){
	  Animation2D.AnimationEvent eve = null;
	  for(int j=0;j<info.Events.Length;j++){
		  if(info.Events[j].Name.Equals(eventName)){
			  eve = info.Events[j];
		  }
	  }
	  return eve;
  }
  public Animation2D.Frame FindFrame(Animation2D.AnimationEvent evt, string name){
	  if(evt == null)return null;
	  for(int k=0;k<evt.Frames.Length;k++){
		  if(evt.Frames[k].Name == name){
			  return evt.Frames[k];
		  }
	  }
	  return null;
  }
  public Animation2D.Frame FindFrameFromEvents(Animation2DEventFrameInfo info, string frameName){
		for(int j=0;j<info.Events.Length;j++){
			Animation2D.Frame f = FindFrame(info.Events[j], frameName);
			if(f != null){
				return f;
			}
		}
		return null;
  }

	void Start () {
	}
}
