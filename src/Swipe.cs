/*
 * Directions a swipe can report, with None meaning no swipe.
 */
using UnityEngine;

public enum Swipe
{
	None,
	Up,
	Down,
	Left,
	Right
}
