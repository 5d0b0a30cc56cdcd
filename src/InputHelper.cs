/*
 * Copies the current Input.touches into a new list on every access, so GetTouch, touches and
 * touchCount each read the touches fresh rather than caching them.
 */
using System.Collections.Generic;
using UnityEngine;

public class InputHelper: MonoBehaviour{

	static TouchCreator lastFakeTouch;	

	public static Touch GetTouch(int index)
	{
		// Throws ArgumentOutOfRangeException when index is outside 0 to touchCount minus one.
		return GetTouches ()[index];
	}

	public static Touch[] touches
	{
		get {
			return GetTouches ().ToArray();
		}
	}

	public static int touchCount {
		get {
			return GetTouches ().Count;
		}
	}

	public static List<Touch> GetTouches()
	{
		List<Touch> returnTouch=new List<Touch> ();
		returnTouch.AddRange (Input.touches);
		return returnTouch;
	}
}
