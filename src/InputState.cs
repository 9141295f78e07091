/// <summary>
/// Per-input snapshot holding hover and press flags and the finger ID.
/// </summary>
public struct InputState {
	public bool isOver;
	public bool isPressed;
	public int fingerId;
}
