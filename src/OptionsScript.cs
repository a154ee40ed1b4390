/*
 * Runs a three-choice tuning menu. Start reads the saved "LastTunning" preference to light one of
 * three images and set selector to 1, 2 or 3. The three button methods change that choice. Go
 * loads the matching scene and stores the choice under "LaunchAtStart", while Escape returns to
 * the saved tuning's scene.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class OptionsScript : MonoBehaviour {
	public Sprite offImage;
	public Sprite onImage;
	public Image image1;
	public Image image2;
	public Image image3;
	/// <summary>
	/// 1 is Standard, 2 is DropD and 3 is HalfStepDown; any other value makes Go do nothing.
	/// </summary>
	public int selector;
	public virtual void Start () {
		// If the stored string matches none of the three names, the images and selector keep their
		// assigned values.
		if(PlayerPrefs.GetString("LastTunning")=="Guitar-Standard") {
			image1.sprite=onImage;
			image2.sprite=offImage;
			image3.sprite=offImage;
			selector=1;
		}
		if(PlayerPrefs.GetString("LastTunning")=="Guitar-DropD") {
			image1.sprite=offImage;
			image2.sprite=onImage;
			image3.sprite=offImage;
			selector=2;
		}
		if(PlayerPrefs.GetString("LastTunning")=="Guitar-HalfStepDown") {
			image1.sprite=offImage;
			image2.sprite=offImage;
			image3.sprite=onImage;
			selector=3;
		}
	}
	
	public virtual void Update () {
		// Escape uses the saved tuning, not the current selection; with no match it stays on this
		// screen.
		if(Input.GetKeyDown(KeyCode.Escape)) {
			if(PlayerPrefs.GetString("LastTunning")=="Guitar-Standard")
				Application.LoadLevel("GuitarStandard");
			if(PlayerPrefs.GetString("LastTunning")=="Guitar-DropD")
				Application.LoadLevel("GuitarDropD");
			if(PlayerPrefs.GetString("LastTunning")=="Guitar-HalfStepDown")
				Application.LoadLevel("GuitarHalfStepDown");
		}
	}
	
	public virtual void Go () {
		if(selector==1) {
			Application.LoadLevel("GuitarStandard");
			PlayerPrefs.SetString("LaunchAtStart","Guitar-Standard");
		}
		if(selector==2) {
			Application.LoadLevel("GuitarDropD");
			PlayerPrefs.SetString("LaunchAtStart","Guitar-DropD");
		}
		if(selector==3) {
			Application.LoadLevel("GuitarHalfStepDown");
			PlayerPrefs.SetString("LaunchAtStart","Guitar-HalfStepDown");
		}
	}
	
	/// <summary>
	/// Each handler lights its own image, dims the other two and records the choice, loading
	/// nothing until Go.
	/// </summary>
	public virtual void Standard () {
		image1.sprite=onImage;
		image2.sprite=offImage;
		image3.sprite=offImage;
		selector=1;
	}
	
	public virtual void DropD () {
		image1.sprite=offImage;
		image2.sprite=onImage;
		image3.sprite=offImage;
		selector=2;
	}
	
	public virtual void HalfStepDown () {
		image1.sprite=offImage;
		image2.sprite=offImage;
		image3.sprite=onImage;
		selector=3;
	}
}
