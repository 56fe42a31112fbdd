using UnityEngine;

/// <summary>
/// Reads the pointer as a single touch: mouse button 0, which Unity also drives from a touch.
/// </summary>
public class InputUtil {

	public enum State {
		None
		, Beganed
		, Moved
		, Ended
		, Canceled
	}

	private static bool _wasPressed;
	private static Vector3 _lastPosition;

	/// <summary>
	/// Beganed on the frame the pointer goes down, Moved while it is held, Ended on the frame it is
	/// released, None otherwise.
	/// </summary>
	public static State GetState() {
		if (Input.GetMouseButton(0)) {
			return _wasPressed ? State.Moved : State.Beganed;
		}
		return _wasPressed ? State.Ended : State.None;
	}

	/// <summary>
	/// How far the pointer moved since the last frame while it is held.
	/// </summary>
	public static Vector3 GetDeltaPosition() {
		if (Input.GetMouseButton(0) && _wasPressed) {
			return Input.mousePosition - _lastPosition;
		}
		return Vector3.zero;
	}

	/// <summary>
	/// Keeps this frame's pointer for the next frame. Called once at the end of
	/// SceneController.Update.
	/// </summary>
	public static void PostUpdate() {
		_wasPressed = Input.GetMouseButton(0);
		_lastPosition = Input.mousePosition;
	}
}
