// Stand-in for the touch-gesture library: a component that reads the mouse each frame and raises
// On_SimpleTap for a press released in place, or On_SwipeStart, On_Swipe and On_SwipeEnd for a
// press that moves.
using System;
using UnityEngine;

public class Gesture
{
	public Vector2 position;
}

public class EasyTouch : MonoBehaviour
{
	public static event Action<Gesture> On_SimpleTap;
	public static event Action<Gesture> On_SwipeStart;
	public static event Action<Gesture> On_Swipe;
	public static event Action<Gesture> On_SwipeEnd;

	/// <summary>Pixels a press must move to become a swipe.</summary>
	public float swipeTolerance = 10;
	private bool pressed, swiping;
	private Vector2 start;

	void Update()
	{
		Vector2 position = Input.mousePosition;
		if (Input.GetMouseButton(0) && !pressed)
		{
			pressed = true;
			swiping = false;
			start = position;
		}
		else if (Input.GetMouseButton(0))
		{
			float dx = position.x - start.x, dy = position.y - start.y;
			if (!swiping && dx * dx + dy * dy > swipeTolerance * swipeTolerance)
			{
				swiping = true;
				On_SwipeStart?.Invoke(new Gesture { position = start });
			}
			if (swiping) On_Swipe?.Invoke(new Gesture { position = position });
		}
		else if (pressed)
		{
			pressed = false;
			(swiping ? On_SwipeEnd : On_SimpleTap)?.Invoke(new Gesture { position = position });
		}
	}
}
