/*
 * Unity component that stores an integer type and lane for its object, and turns the object's 2D
 * collider and renderer back on each time the object is enabled.
 */
using UnityEngine;

public class Construction : MonoBehaviour 
{
	private int _type;
	private int _lane;

	public int Type
	{
		get { return _type; }
		set { _type = value;}
	}
	
	public int Lane
	{
		get { return _lane; }
		set { _lane = value;}
	}
	
	private Transform thisTransform;

	void Awake() 
	{
		thisTransform = transform;
	}

	void OnEnable()
	{
		// Both are turned on in OnEnable, so every activation leaves the object visible and
		// collidable.
		collider2D.enabled = true;
		renderer.enabled = true;
	}

}
