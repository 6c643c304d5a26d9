// Stand-in for EasyTouch's EasyButton, EasyJoystick and MovingJoystick: the host presses / holds them in place of touches.
using UnityEngine;

public delegate void JoystickMoveHandler(MovingJoystick move);
public delegate void JoystickMoveEndHandler(MovingJoystick move);

// What a joystick event carries: which joystick, and where its stick is (-1..1 on each axis).
public class MovingJoystick
{
    public string joystickName;
    public Vector2 joystickAxis;
}

public class EasyButton : MonoBehaviour
{
    public bool isActivated = true;
    public bool enable = true;
    public GameObject receiverGameObject;
    public string downMethodName = string.Empty;
    public string upMethodName = string.Empty;

    // A finger goes down on the button: its down message goes to the receiver.
    public void Press()
    {
        Send(downMethodName);
    }

    // The finger is lifted: its up message goes to the receiver.
    public void Release()
    {
        Send(upMethodName);
    }

    private void Send(string methodName)
    {
        if (!isActivated || !enable) return;
        if (receiverGameObject == null || string.IsNullOrEmpty(methodName)) return;
        receiverGameObject.SendMessage(methodName);
    }
}

public class EasyJoystick : MonoBehaviour
{
    public static event JoystickMoveHandler On_JoystickMove;
    public static event JoystickMoveEndHandler On_JoystickMoveEnd;

    public bool isActivated = true;
    public bool enable = true;

    private bool mHeld;
    private Vector2 mAxis;

    // The stick is pushed to axis and kept there until Release; each frame then reports a move.
    public void Hold(Vector2 axis)
    {
        mHeld = true;
        mAxis = axis;
    }

    // The stick is let go: one move-end event, if it was held.
    public void Release()
    {
        if (!mHeld) return;
        mHeld = false;
        mAxis = new Vector2(0f, 0f);
        JoystickMoveEndHandler handler = On_JoystickMoveEnd;
        if (handler != null) handler(Moving());
    }

    private void Update()
    {
        if (!mHeld || !isActivated || !enable) return;
        JoystickMoveHandler handler = On_JoystickMove;
        if (handler != null) handler(Moving());
    }

    private MovingJoystick Moving()
    {
        MovingJoystick move = new MovingJoystick();
        move.joystickName = gameObject.name;
        move.joystickAxis = mAxis;
        return move;
    }
}
