/*
 * A toggle button that swaps its Image sprite by state. It records itself in the static
 * lastChangeButton, then fires onChangeState.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


public class RadioButton : MonoBehaviour {
    public bool isOn=false;
    public Sprite onButton, offButon;
    Image spriteThis;
    public static RadioButton lastChangeButton;
    public UnityEvent onChangeState;
    public void OnEnable()
    {
        spriteThis = GetComponent<Image>();
    }
	public void switchState()
    {
        changeState(!isOn);
    }
    public void changeState(bool state)
    {
        isOn = state;
	    if(isOn)
        {
            spriteThis.sprite = onButton;
        }
        else
        {
            spriteThis.sprite = offButon;
        }
        // Set before the event fires, so handlers such as MenuSystem.ChangeMusic read this button.
        lastChangeButton = this;
        onChangeState.Invoke();
    }
}
