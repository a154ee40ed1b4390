/*
 * Plays reference notes for six guitar strings on one tuning screen and flashes a sprite for each
 * string as it sounds. OnGUI draws invisible hit areas for each string plus up and down arrows,
 * and all of them call the string methods. Each string method stops the current note, cancels
 * pending Invokes, sets looping from LoopString, plays its clip and starts Flash. When looping is
 * on, the matching invokeString…Animation flashes the sprite again and reschedules itself every
 * 4.075 seconds until CancelInvoke runs. counter holds the selected string, 1 for string6 through
 * 6 for string1, and the arrow buttons share it.
 */
using System.Collections;
using UnityEngine;
 
public class GuitarStandardTuning : MonoBehaviour {
	
	/// <summary>
	/// Instrument is drawn on the loop toggle while looping is off, and Instrument2 while it is on.
	/// </summary>
	public Texture Instrument, Instrument2;
	public Texture upArrow, downArrow;
	public Texture Tuning, Logo;
	
	/// <summary>
	/// string6() plays eGString1 and string1() plays eGString6, so clip numbers run opposite to the
	/// method numbers.
	/// </summary>
	public AudioClip eGString1;
	public AudioClip eGString2;
	public AudioClip eGString3;
	public AudioClip eGString4;
	public AudioClip eGString5;
	public AudioClip eGString6;
	
	public AudioSource audioSource;
	
	public float startTime = 0.0f;
	public float duration = 5.0f;
	
	public float maximum = 1.0f;
	public float minimum = 0.0f;
	
	/// <summary>
	/// string1() flashes bkg and string6() flashes bkg6; each sprite's alpha is changed only
	/// through Flash and Fade.
	/// </summary>
	public SpriteRenderer bkg, bkg2, bkg3, bkg4, bkg5, bkg6;
	
	public GUITexture myGUItexture;
	/// <summary>
	/// The loop toggle flips LoopString. ButtonOff and ButtonOn choose which of the two toggle
	/// buttons is drawn and are always set opposite to each other.
	/// </summary>
	public bool LoopString = false;
	public bool ButtonOff = true;
	public bool ButtonOn = false;
	public bool isLooping = false;
	
	/// <summary>
	/// These three flags steer the down arrow so that its first press selects string6 (counter 1)
	/// instead of stepping past it.
	/// </summary>
	public bool firstPress = false;
	public bool firstPressOnce = true;
	public bool runOnce = true;
	
	/// <summary>
	/// 0 means no string has been selected yet; the string methods set it to a value from 1 to 6.
	/// </summary>
	public int counter = 0;
	
	// Automatically attach the audio source to the object
	void Awake (){ 
		// Any inspector value of audioSource is replaced by this new component. Its loop flag is
		// overwritten from LoopString by every string method.
		audioSource = gameObject.AddComponent ("AudioSource") as AudioSource;
		audioSource.loop = true;
	}
	 
	// Set last tuning description string in prefs, and jump to the tuning screen chosen to open at launch, if set in prefs.
	void Start(){
		bkg.color = new Color(1f,1f,1f,0);
		// Recorded before any jump. When LaunchAtStart opens another tuning, that screen's Start
		// then stores its own name over this one.
		PlayerPrefs.SetString ("LastTunning","Guitar-Standard");
		if(PlayerPrefs.GetString("LaunchAtStart") == "Guitar-DropD")
			Application.LoadLevel("GuitarDropD");
		if(PlayerPrefs.GetString("LaunchAtStart") == "Guitar-HalfStepDown")
			Application.LoadLevel("GuitarHalfStepDown");
	}
	 
	public IEnumerator Fade(float startLevel, float endLevel, float duration, SpriteRenderer thisSprite)
	{
		// Example: a duration of 0.1 gives a speed of 10. At 60 frames per second, t grows by
		// about 0.167 a frame, so the fade lasts about six frames.
		float speed = 1 / duration;
		float t;
		// Duration is in seconds. A zero duration gives an infinite speed, so only one frame at
		// startLevel is written before the loop ends and endLevel is set.
		for(t=0; t<1 ; t +=Time.deltaTime * speed)
		{
			var a = Mathf.Lerp(startLevel, endLevel, t);
			var color = thisSprite.color;
			color.a = a;
			thisSprite.color = color;
			yield return null;
		}
		// The loop ends before t reaches 1, so the end level is set here.
		var last = thisSprite.color;
		last.a = endLevel;
		thisSprite.color = last;
	}
 	
	/// <summary>
	/// The fade-in takes 0.1 s and the fade-out 1.5 s, and the second starts only after the first
	/// finishes. The whole flash, about 1.6 s, ends well before the next 4.075 s repeat.
	/// </summary>
	public IEnumerator Flash(SpriteRenderer thisSprite){
		yield return StartCoroutine(Fade(0.0f, 1.0f, .1f, thisSprite));
       	yield return StartCoroutine(Fade(1.0f, 0.0f, 1.5f, thisSprite));
	}
    
    void invokeString6Animation(){
		StartCoroutine(Flash(bkg6));
    	// Each of these methods reschedules itself, so the chain runs until CancelInvoke in a
    	// string method or in the loop-off toggle breaks it.
    	Invoke("invokeString6Animation", 4.075f);
    }
    void invokeString5Animation(){
		StartCoroutine(Flash(bkg5));
    	Invoke("invokeString5Animation", 4.075f);
    }
    void invokeString4Animation(){
		StartCoroutine(Flash(bkg4));
    	Invoke("invokeString4Animation", 4.075f);
    }
    void invokeString3Animation(){
		StartCoroutine(Flash(bkg3));
    	Invoke("invokeString3Animation", 4.075f);
    }
    void invokeString2Animation(){
		StartCoroutine(Flash(bkg2));
    	Invoke("invokeString2Animation", 4.075f);
    }
    void invokeString1Animation(){
		StartCoroutine(Flash(bkg));
    	Invoke("invokeString1Animation", 4.075f);
    }
 
	// Quit the app on the escape/back key
	void Update(){
		if (Input.GetKeyDown(KeyCode.Escape)){Application.Quit();}
	}
	 
	// Strings:	!_---6th String  _---5th String  _---4th String  _---3rd String  _---2nd String  _---1st String  //
	// Play the tuning string and set looping based on options set on the GUI.
	public void string6(){
		firstPress = true;
		runOnce = true;
		firstPressOnce = false;
		counter = 1;
		// Stopping and cancelling first means a note or repeating flash from the previously chosen
		// string does not carry on under the new one.
		audioSource.Stop();
		CancelInvoke();
		if(LoopString == true) {
    			audioSource.loop = true;
    			// Only the repeats are scheduled here; the flash at the end of this method covers
    			// the first play.
    			Invoke("invokeString6Animation", 4.075f);
		}
    	else if(LoopString == false) {
    			audioSource.loop = false;
    			CancelInvoke();
    			}
		audioSource.clip = eGString1; audioSource.Play();
		StartCoroutine(Flash(bkg6));
	}
	 
	public void string5(){
		counter = 2;
		audioSource.Stop();
		CancelInvoke();
		if(LoopString == true) {
    			audioSource.loop = true;
    			Invoke("invokeString5Animation", 4.075f);
		}
    	else if(LoopString == false) {
    			audioSource.loop = false;
    			CancelInvoke();
    			}
		audioSource.clip = eGString2; audioSource.Play();
		StartCoroutine(Flash(bkg5));
	}
	 
	public void string4(){
		counter = 3;
		audioSource.Stop();
		CancelInvoke();
		if(LoopString == true) {
    			audioSource.loop = true;
    			Invoke("invokeString4Animation", 4.075f);
		}
    	else if(LoopString == false) {
    			audioSource.loop = false;
    			CancelInvoke();
    			}
		audioSource.clip = eGString3; audioSource.Play();
		StartCoroutine(Flash(bkg4));
	}
	 
	public void string3(){
		counter = 4;
		audioSource.Stop();
		CancelInvoke();
		if(LoopString == true) {
    			audioSource.loop = true;
    			Invoke("invokeString3Animation", 4.075f);
		}
    	else if(LoopString == false) {
    			audioSource.loop = false;
    			CancelInvoke();
    			}
		audioSource.clip = eGString4; audioSource.Play();
		StartCoroutine(Flash(bkg3));
	}
	 
	public void string2(){
		counter = 5;
		audioSource.Stop();
		CancelInvoke();
		if(LoopString == true) {
    			audioSource.loop = true;
    			Invoke("invokeString2Animation", 4.075f);
		}
    	else if(LoopString == false) {
    			audioSource.loop = false;
    			CancelInvoke();
    			}
		audioSource.clip = eGString5; audioSource.Play();
		StartCoroutine(Flash(bkg2));
	}
	 
	public void string1(){
		counter = 6;
		audioSource.Stop();
		CancelInvoke();
		if(LoopString == true) {
    			audioSource.loop = true;
    			Invoke("invokeString1Animation", 4.075f);
		}
    	else if(LoopString == false) {
    			audioSource.loop = false;
    			CancelInvoke();
    			}
		audioSource.clip = eGString6; audioSource.Play();
		StartCoroutine(Flash(bkg));
	}
	 
	void Reset()
	{
		// Unity calls Reset in the editor when the component is added or reset, not during play,
		// when bkg is not assigned yet.
		if(bkg != null)
			bkg.color = new Color(1f,1f,1f,0);
	}
	
	// GUI for tuning entries, loop buttons, options and logo
	void OnGUI() {
		// A fully transparent background leaves only each button's texture visible.
		GUI.backgroundColor = new Color(0, 0, 0, 0);
		// Negative padding makes the content area 10 pixels larger than the button rect on every
		// side, so the textures fill past the button edges.
		GUI.skin.button.padding.left = -10;
		GUI.skin.button.padding.right = -10;
		GUI.skin.button.padding.top = -10;
		GUI.skin.button.padding.bottom = -10;
		// At 1920x1080 the rect is x ≈ 960 - 640 - 328.2 = -8.2, y = 240, width 544 and height
		// 216. Screen.height - Screen.height cancels out, leaving Screen.height/4.5f.
		if(ButtonOff == true && GUI.Button(new Rect(Screen.width /2 - Screen.width /3 - Screen.width /5.85f,Screen.height - Screen.height +Screen.height /4.5f,Screen.width /4+Screen.width /30,Screen.height /6+Screen.height /30), Instrument)){
			LoopString = !LoopString;
			// The new loop setting reaches audioSource.loop only on the next string press, because
			// that flag is set only inside the string methods.
			audioSource.Stop ();
			ButtonOn = true;
			ButtonOff = false;
			isLooping = true;
		}
		if(ButtonOn == true && GUI.Button(new Rect(Screen.width /2 - Screen.width /3 - Screen.width /5.85f,Screen.height - Screen.height +Screen.height /4.5f,Screen.width /4+Screen.width /30,Screen.height /6+Screen.height /30), Instrument2)){
			LoopString = !LoopString;
			audioSource.Stop ();
			ButtonOn = false;
			ButtonOff = true;
			isLooping = false;
			// Turning looping off stops the repeat flashes. Turning it on schedules none until a
			// string is pressed.
			CancelInvoke();
		}
		if(GUI.Button (new Rect(Screen.width /2 - Screen.width /5-Screen.width /6,Screen.height - Screen.height +Screen.height /46,
                        Screen.width /3, Screen.height /5),
                        Tuning)){
			Application.LoadLevel("Options");
		}
		if(GUI.Button (new Rect(Screen.width /2 +Screen.width /6,Screen.height - Screen.height +Screen.height /20,
                        Screen.width /3, Screen.height /3),
                        Logo)){}
		// At a height of 1080, y = 540 - (60 - 189) - 22 = 647, which puts the up arrow beside the
		// string rows.
		if(GUI.Button (new Rect(Screen.width /90, Screen.height /2 - (Screen.height /18-Screen.height/12*2.1f) - Screen.height /12/4,Screen.width /14, Screen.height /10),
                        upArrow, GUIStyle.none)){
			firstPress = true;
			runOnce = true;
			firstPressOnce = false;
			// Example: from counter 0 or 1, the value drops below 1 and wraps to 6, so string1()
			// plays; from 4, it plays string4().
			counter--;
			if(counter<1)
				counter = 6;
			// Each called method sets counter again to the value it was switched on.
			switch(counter){
			case 1: string6();
				break;
			case 2: string5();
				break;
			case 3: string4();
				break;
			case 4: string3();
				break;
			case 5: string2();
				break;
			case 6: string1();
				break;
			}
		}
		if(GUI.Button (new Rect(Screen.width /90, Screen.height /2 - (Screen.height /18-Screen.height/12*3.2f) + Screen.height /12/4,Screen.width /14, Screen.height /10),
                        downArrow, GUIStyle.none)){
			// Trace from the initial state: the first press skips this block, and the else branch
			// below raises counter from 0 to 1 and plays string6(). Later presses step here, for
			// example from 1 to 2 for string5(), and from 6 they wrap to 1.
			if(firstPress){
				counter++;
				if(counter>6)
					counter = 1;
				switch(counter){
				case 1: string6();
					break;
				case 2: string5();
					break;
				case 3: string4();
					break;
				case 4: string3();
					break;
				case 5: string2();
					break;
				case 6: string1();
					break;
				}
			}
			if(!runOnce && counter == 1){
				firstPress = true;
				runOnce = true;
				firstPressOnce = false;
				string6();
			}
			else{
				firstPress = true;
				runOnce = true;
				if(firstPressOnce){
					counter++;
					if(counter>6)
						counter = 1;
					switch(counter){
					case 1: string6();
						break;
					case 2: string5();
						break;
					case 3: string4();
						break;
					case 4: string3();
						break;
					case 5: string2();
						break;
					case 6: string1();
						break;
					}
					firstPressOnce = false;
				}
			}
		}
		// Row x uses Screen.height/7, not the width. At a height of 1080, rows start at y = 540 -
		// 60 = 480 for string6, and each following row moves down by roughly 90 to 108 pixels.
		if(GUI.Button (new Rect(Screen.height/7, Screen.height /2 - (Screen.height /18),Screen.width /4, Screen.height /12),
                        "", GUIStyle.none)){
			string6();
		}
		if(GUI.Button (new Rect(Screen.height/7, Screen.height /2 - (Screen.height /18-Screen.height/12*1.025f),Screen.width /4, Screen.height /12),
                        "", GUIStyle.none)){string5();
		}
		if(GUI.Button (new Rect(Screen.height/7, Screen.height /2 - (Screen.height /18-Screen.height/12*2.1f),Screen.width /4, Screen.height /12),
                        "", GUIStyle.none)){string4();
		}
		if(GUI.Button (new Rect(Screen.height/7, Screen.height /2 - (Screen.height /18-Screen.height/12*3.2f),Screen.width /4, Screen.height /12),
                        "", GUIStyle.none)){string3();
		}
		if(GUI.Button (new Rect(Screen.height/7, Screen.height /2 - (Screen.height /18-Screen.height/12*4.3f),Screen.width /4, Screen.height /12),
                        "", GUIStyle.none)){string2();
		}
		if(GUI.Button (new Rect(Screen.height/7, Screen.height /2 - (Screen.height /18-Screen.height/12*5.5f),Screen.width /4, Screen.height /12),
                        "", GUIStyle.none)){string1();
		}
	}
}
