/*
 * Keeps the saved aim sensitivity, an integer where 10 fills the slider, in step with an NGUI
 * slider and plus/minus controls, and after each change asks the touch-look component to reload
 * it.
 */
using UnityEngine;

public class AimSenitivityController : MonoBehaviour {
	public UISlider slider;
	public bool isSlider;
	vp_UITouchLook vpUiTouchLook;
	/// <summary>
	/// Stays true until Start has loaded the slider, so OnSliderChange ignores changes that come
	/// earlier.
	/// </summary>
	bool isFirstTime=true;
	void Start () {
		if(!isSlider)
			return;
		slider.sliderValue = UserPrefs.aimSensitivity/10f;
		if(slider.sliderValue<0.1f)
			slider.sliderValue = 0.1f;
		isFirstTime = false;
		vpUiTouchLook = FindObjectOfType(typeof(vp_UITouchLook)) as vp_UITouchLook;

	}
	
	public void OnSliderChange () {
		if(!isSlider)
			return;
		if(!isFirstTime)
		{
			if(slider.sliderValue<0.1f)
				slider.sliderValue = 0.1f;
			// The cast truncates, e.g. a slider value of 0.37 stores 3.
			UserPrefs.aimSensitivity = (int)(slider.sliderValue*10);
			if(vpUiTouchLook)
				vpUiTouchLook.refreshAimsensitivity();
		}
	}
	public void increaseSesitivity()
	{
		UserPrefs.aimSensitivity = UserPrefs.aimSensitivity+2;
		// Caps at 10: 9 + 2 = 11 becomes 10.
		if(UserPrefs.aimSensitivity>10)
			UserPrefs.aimSensitivity = 10;
		slider.sliderValue = UserPrefs.aimSensitivity/10f;
		if(vpUiTouchLook)
			vpUiTouchLook.refreshAimsensitivity();
	}
	public void decreaseSesitivity()
	{
		UserPrefs.aimSensitivity = UserPrefs.aimSensitivity-2;
		// True when the value falls below 1, e.g. 2 - 2 = 0 is raised to 1.
		if(UserPrefs.aimSensitivity/10f<0.1f){
			UserPrefs.aimSensitivity =1;
			slider.sliderValue = 0.1f;
		}
		if(vpUiTouchLook)
			vpUiTouchLook.refreshAimsensitivity();
		slider.sliderValue = UserPrefs.aimSensitivity/10f;
	}

	void OnClick()
	{
		// Buttons share this script and are told apart by object name; vpUiTouchLook is only
		// looked up in Start when isSlider is set, so otherwise the refresh calls are skipped.
		if(gameObject.name == "AddSprite")
		{
			UserPrefs.aimSensitivity = UserPrefs.aimSensitivity+2;
			if(UserPrefs.aimSensitivity>10)
				UserPrefs.aimSensitivity = 10;

			slider.sliderValue = UserPrefs.aimSensitivity/10f;
		
			if(vpUiTouchLook)
				vpUiTouchLook.refreshAimsensitivity();
		}
		else if(gameObject.name == "SubtractSprite")
		{
			UserPrefs.aimSensitivity = UserPrefs.aimSensitivity-2;
			if(UserPrefs.aimSensitivity<0)
				UserPrefs.aimSensitivity = 0;
			if(vpUiTouchLook)
				vpUiTouchLook.refreshAimsensitivity();
			slider.sliderValue = UserPrefs.aimSensitivity/10f;
		}
	}
}
