/*
 * Passes on-screen button callbacks and named joystick events to the linked PlaneControl. Joystick
 * handlers are added in OnEnable and removed again when the object is disabled or destroyed.
 */
using UnityEngine;

public class EasyTouchEvent : MonoBehaviour {

	public PlaneControl m_PlaneControl;
	
	void InputLeftMoveBtn( )
	{
        m_PlaneControl.Move(1, -1);
	}

    void InputRightMoveBtn()
    {
        m_PlaneControl.Move(1, 1);
    }

	void LoosenLeftMoveBtn( )
	{
        m_PlaneControl.StopLeftMove();
	}
	
	void LoosenRigthMoveBtn( )
	{
        m_PlaneControl.StopRightMove();
    }

    void InputFluctuationMoveBtn()
    {
        m_PlaneControl.Move(2, 0);
    }
	
	
	void OnEnable(){
		EasyJoystick.On_JoystickMove += OnJoystickMove;
		EasyJoystick.On_JoystickMoveEnd += OnJoystickMoveEnd;
	}
	
	/// <summary>
	/// Removing a handler that is not subscribed does nothing in C#, so running this and then
	/// OnDestroy does no harm.
	/// </summary>
	void OnDisable(){
		EasyJoystick.On_JoystickMove -= OnJoystickMove;
		EasyJoystick.On_JoystickMoveEnd -= OnJoystickMoveEnd;
	}
	
	void OnDestroy(){
		EasyJoystick.On_JoystickMove -= OnJoystickMove;
		EasyJoystick.On_JoystickMoveEnd -= OnJoystickMoveEnd;
	}

	
	void OnJoystickMoveEnd(MovingJoystick move){
        // Only the joystick named "JoyStick" is handled, and events from any other joystick are
        // ignored.
        if (move.joystickName == "JoyStick")
        {
            m_PlaneControl.OnJoystickMoveEnd();
        }
	}

	void OnJoystickMove(MovingJoystick move){
		 
		if (move.joystickName != "JoyStick") {
			return;		
		}

		m_PlaneControl.OnJoystickMove(move.joystickAxis.x,move.joystickAxis.y);
	}
}
