using UnityEngine;
using System.Collections;

public class MenuItems : MonoBehaviour {
	
	private Hashtable enterArgs = new Hashtable();
	private Hashtable exitArgs = new Hashtable();
	
	private Hashtable rt = new Hashtable();
	
	// Use this for initialization
	void Start ()
	 {
		// Built once and reused on every hover. Entering moves to z -13 and exiting back to z 3,
		// each over 1 s.
		enterArgs.Add("z",-13); // the z position it will go to
		enterArgs.Add("time",1); // the time it will take to animate (seconds)
		enterArgs.Add("delay",0); // the delay until the animation starts (seconds)
		
		exitArgs.Add("z",3); // the z position it will go to
		exitArgs.Add("time",1); // the time it will take to animate (seconds)
		exitArgs.Add("delay",0); // the delay until the animation starts (seconds)
		
		rt.Add("x",2); // the x position it will go to
		rt.Add("time",1); // the time it will take to animate (seconds)
		rt.Add("delay",0); // the delay until the animation starts (seconds)
		
		
	 }
	
	/// <summary>
	/// Mouse events need a collider on this object.
	/// </summary>
	void OnMouseEnter () 
	{
		renderer.material.color = Color.red;
    	iTween.MoveTo(gameObject, enterArgs);
		
	}
	void OnMouseExit () 
	{
		
		renderer.material.color = Color.white;
		iTween.MoveTo(gameObject, exitArgs);
		
	}
}
