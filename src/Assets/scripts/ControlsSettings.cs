/*
 * Stores keyboard keys and controller input names for each control, and reads number keys and
 * mouse double clicks.
 */
using UnityEngine;

public class ControlsSettings : MonoBehaviour {

	[Header ("Keyboard")]
	public KeyCode moveUp;
	public KeyCode moveDown;
	public KeyCode moveLeft;
	public KeyCode moveRight;

	public KeyCode shotUp;
	public KeyCode shotDown;
	public KeyCode shotLeft;
	public KeyCode shotRight;

	public KeyCode skill1;
	public KeyCode skill2;
	public KeyCode skill3;
	public KeyCode skill4;
	public KeyCode skill5;

	public KeyCode textUp;
	public KeyCode textDown;
	public KeyCode textAccept;

	public KeyCode menu;

	public KeyCode Inventory;

	[Header ("Controller")]
	public string moveHorizontalC;
	public string moveVerticalC;

	public string shotUpC;
	public string shotDownC;
	public string shotLeftC;
	public string shotRightC;

	public string skill1C;
	public string skill2C;
	public string skill3C;
	public string skill4C;
	public string skill5C;

	public string textMoveC;
	public string textAcceptC;

	public string menuC;

	public string InventoryC;

	[Header ("Control")]
	private bool mouseClick;
	public float doubleClickDur;
	private float doubleClickTimer;

	/// <summary>
	/// Checks keys 1 to 5 in order and reports the first pressed this frame; otherwise num is 0 and
	/// it returns false.
	/// </summary>
	public bool GetKeyNumber(out int num){
		if(Input.GetKeyDown(KeyCode.Alpha1)){
			num = 1;
			return true;
		}
		if(Input.GetKeyDown(KeyCode.Alpha2)){
			num = 2;
			return true;
		}
		if(Input.GetKeyDown(KeyCode.Alpha3)){
			num = 3;
			return true;
		}
		if(Input.GetKeyDown(KeyCode.Alpha4)){
			num = 4;
			return true;
		}
		if(Input.GetKeyDown(KeyCode.Alpha5)){
			num = 5;
			return true;
		}
		num = 0;
		return false;
	}

	/// <summary>
	/// With doubleClickDur 0.3, a click at 1.0 arms the window until 1.3 and returns false; a click
	/// at 1.2 returns true; a click at 1.5 finds it expired and arms a new one.
	/// </summary>
	public bool DoubleClick(){
		bool click = Input.GetMouseButtonDown (0);
		if(click){
			if(doubleClickTimer < Time.time){
				mouseClick = false;
			}
			if(!mouseClick){
				mouseClick = true;
				doubleClickTimer = Time.time + doubleClickDur;
				return false;
			}
			else{
				// The window is not rearmed here, so further clicks before it ends also return
				// true.
				return true;
			}
		}
		return false;
	}
}
