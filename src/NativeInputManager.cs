/*
 * Codes for native input: move and hover phases with zero as Undefined, button down and up, and
 * pen motion types.
 */
using UnityEngine;

public enum NativeInputEvent
{
	Undefined = 0,
	
	BeginMove = 1,
	Move = 2,
	EndMove = 3,
	
	BeginHover = 4,
	MoveHover = 5,
	EndHover = 6
}

public enum NativeInputButtonEvent
{
	Down = 0,
	Up = 1
}

public enum SPenMotionEventType
{
	Eraser = 0,
	Pen = 1,
	Finger = 2,
	ButtonUp = 3,
	ButtonDown = 4,
	HoverButtonUp = 5,
	HoverButtonDown = 6,
	Hover = 7
}
