/*
 * Plays six guitar-string samples on one AudioSource and flashes a sprite per string, driven by
 * buttons drawn in OnGUI. A string press stops the current sound, cancels pending invokes, assigns
 * and plays its clip, and starts a Flash coroutine made of two sequential alpha Fades. If
 * LoopString is set, the clip loops and a repeating Invoke re-flashes the sprite until cancelled.
 * The counter and the firstPress, firstPressOnce and runOnce flags are shared by the string
 * methods and the arrow buttons to keep track of the selected string.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GuitarHalfStepDown : MonoBehaviour
{
	public Texture Instrument;
	public Texture Instrument2;
	
	public Texture upArrow;
	public Texture downArrow;
	
	public Texture Tuning;
	public Texture Logo;
	
	public AudioClip eGString1;
	public AudioClip eGString2;
	public AudioClip eGString3;
	public AudioClip eGString4;
	public AudioClip eGString5;
	public AudioClip eGString6;
	
	public AudioSource audioSource;
	
	public float startTime = 0.0f;
	
	public float duration = 5;
	
	public float maximum = 1.0f;
    public float minimum = 0;
	
	public SpriteRenderer bkg;
	public SpriteRenderer bkg2;
	public SpriteRenderer bkg3;
	public SpriteRenderer bkg4;
	public SpriteRenderer bkg5;
	public SpriteRenderer bkg6;
	

	public GUITexture myGUItexture; 
	
	public bool LoopString = false;
	public bool ButtonOff = true;
	public bool ButtonOn = false;
	public bool isLooping = false;
	
	public bool firstPress = false;
	public bool firstPressOnce = true;
	public bool runOnce = true;
	
	public int counter = 0;
	
	void Awake(){
		// Adding the source in Awake makes it available before Start and before any OnGUI click.
		audioSource = (AudioSource)gameObject.AddComponent("AudioSource");
		audioSource.loop = true;
    }
	
	void Start()
    {
		// Makes the first string's sprite invisible at start; the others keep their scene alpha.
		bkg.color = new Color(1,1,1,0);
		// Saves this tuning's name under the LastTunning key; anything reading it must use the
		// same spelling.
		PlayerPrefs.SetString("LastTunning", "Guitar-HalfStepDown");
    }
	
	/// <summary>
	/// Speed is 1/duration, so the fade lasts about duration seconds regardless of frame rate.
	/// Because the loop ends before t reaches 1, endLevel is set after it.
	/// </summary>
	IEnumerator Fade (float startLevel, float endLevel, float duration, SpriteRenderer thisSprite)
    {
        // Example: the 1.5 s fade-out gives speed about 0.667, so at 30 frames per second t grows
        // about 0.022 per frame, about 45 frames.
        float speed = 1.0f/duration;

        for (float t = 0; t < 1.0; t += Time.deltaTime*speed)
        {
            float a = Mathf.Lerp(startLevel,endLevel,t);
			
			// The color is copied, its alpha changed and written back because a struct property's
			// field cannot be assigned in place.
			Color tempColor = thisSprite.color;
			tempColor.a = a;
			thisSprite.color = tempColor;

            yield return null;
        }
		Color endColor = thisSprite.color;
		endColor.a = endLevel;
		thisSprite.color = endColor;
    }
	
	IEnumerator Flash (SpriteRenderer thisSprite)
    {	
		// The second fade starts only after the first completes, since each StartCoroutine is
		// awaited.
		yield return StartCoroutine(Fade(0, 1,.1f, thisSprite));
         yield return StartCoroutine(Fade(1, 0,1.5f, thisSprite));
    }
	
	/// <summary>
	/// A self-rescheduling Invoke: each run flashes bkg6 and queues itself again 4.075 s later,
	/// until CancelInvoke.
	/// </summary>
	public void invokeString6Animation(){
        StartCoroutine(Flash(bkg6));
		Invoke("invokeString6Animation", 4.075f);
    }
	
	public void invokeString5Animation(){
        StartCoroutine(Flash(bkg5));
		Invoke("invokeString5Animation", 4.075f);
    }
	
	public void invokeString4Animation(){
        StartCoroutine(Flash(bkg4));
		Invoke("invokeString4Animation", 4.075f);
    }
	
	public void invokeString3Animation(){
        StartCoroutine(Flash(bkg3));
		Invoke("invokeString3Animation", 4.075f);
    }
	
	public void invokeString2Animation(){
        StartCoroutine(Flash(bkg2));
		Invoke("invokeString2Animation", 4.075f);
    }
	
	public void invokeString1Animation(){
        StartCoroutine(Flash(bkg));
		Invoke("invokeString1Animation", 4.075f);
    }
	
	void Update()
	{
		if (Input.GetKeyDown("escape"))
        	Application.Quit();
	}
	
	/// <summary>
	/// Counter runs opposite to the name (string6 sets 1, string1 sets 6), and clip
	/// eGString(counter) plays; only this method resets the arrow flags.
	/// </summary>
	public void string6(){
		
		firstPress = true;
		runOnce = true;
		firstPressOnce = false;
		counter = 1;
		audioSource.Stop();
		// Clearing pending invokes first means only the newly pressed string's flash chain can be
		// queued.
		CancelInvoke();
		if(LoopString == true){
			audioSource.loop = true;
			Invoke("invokeString6Animation", 4.075f);
		} else {
			// The second CancelInvoke repeats the one above and leaves nothing pending.
			audioSource.loop = false;
			CancelInvoke();
		}
		audioSource.clip = eGString1;
        audioSource.Play();
        StartCoroutine(Flash(bkg6));
		
		
	}
	
	public void string5(){
		
		counter = 2;
		audioSource.Stop();
		CancelInvoke();
		if(LoopString == true){
			audioSource.loop = true;
			Invoke("invokeString5Animation", 4.075f);
		} else {
			audioSource.loop = false;
			CancelInvoke();
		}
		audioSource.clip = eGString2;
        audioSource.Play();
		StartCoroutine(Flash(bkg5));
		
	}
	
	public void string4(){
		
		counter = 3;
		audioSource.Stop();
		CancelInvoke();
		if(LoopString == true){
			audioSource.loop = true;
			Invoke("invokeString4Animation", 4.075f);
		} else {
			audioSource.loop = false;
			CancelInvoke();
		}
		audioSource.clip = eGString3;
        audioSource.Play();
		StartCoroutine(Flash(bkg4));
	}
	
	public void string3(){
		
		counter = 4;
		audioSource.Stop();
		CancelInvoke();
		if(LoopString == true){
			audioSource.loop = true;
			Invoke("invokeString3Animation", 4.075f);
		} else {
			audioSource.loop = false;
			CancelInvoke();
		}
		audioSource.clip = eGString4;
        audioSource.Play();
		StartCoroutine(Flash(bkg3));
	}
	
	public void string2(){
		
		counter = 5;
		audioSource.Stop();
		CancelInvoke();
		if(LoopString == true){
			audioSource.loop = true;
			Invoke("invokeString2Animation", 4.075f);
		} else {
			audioSource.loop = false;
			CancelInvoke();
		}
		audioSource.clip = eGString5;
        audioSource.Play();
		StartCoroutine(Flash(bkg2));
	}
	
	public void string1(){
		
		counter = 6;

		audioSource.Stop();
		CancelInvoke();
		if(LoopString == true){
			audioSource.loop = true;
			Invoke("invokeString1Animation", 4.075f);
		} else {
			audioSource.loop = false;
			CancelInvoke();
		}
		audioSource.clip = eGString6;
        audioSource.Play();
		StartCoroutine(Flash(bkg));
	}
	
	/// <summary>
	/// The null check matters because Unity may call Reset in the editor before bkg is set.
	/// </summary>
	public void Reset(){
		
		if(bkg != null)
			bkg.color = new Color(1,1,1,0);
	}
	
	/// <summary>
	/// OnGUI may run several times per frame; each call redraws and tests every button, and state
	/// changes only on the call reporting a click.
	/// </summary>
	void  OnGUI(){
		
		GUI.backgroundColor = new Color(0, 0, 0, 0);
		GUI.skin.button.padding.left = -10;
		GUI.skin.button.padding.right = -10;
		GUI.skin.button.padding.top = -10;
		GUI.skin.button.padding.bottom = -10;
		
		if (ButtonOff) {
			if (GUI.Button (new Rect(Screen.width/2 - Screen.width/3 - Screen.width/5.85f,Screen.height - Screen.height + Screen.height/4.5f,Screen.width/4 + Screen.width/30,Screen.height/6 + Screen.height/30),Instrument)) 
			{
				LoopString = !LoopString;
				
				// Stops the sound but does not replay; the loop flag takes effect on the next
				// string press.
				audioSource.Stop();
				
				ButtonOn = true;
				ButtonOff = false;
				isLooping = true;
			}
		}
		
		if (ButtonOn) {
			if (GUI.Button (new Rect(Screen.width/2 - Screen.width/3 - Screen.width/5.85f,Screen.height - Screen.height + Screen.height/4.5f,Screen.width/4 + Screen.width/30,Screen.height/6 + Screen.height/30),Instrument2)) 
			{
				LoopString = !LoopString;
				
				audioSource.Stop();
				
				ButtonOn = false;
				ButtonOff = true;
				isLooping = false;
				
				// Turning looping off also cancels a pending repeat flash.
				CancelInvoke();
			}
		}
		
		if (GUI.Button (new Rect(Screen.width/2 - Screen.width/5 - Screen.width/6,Screen.height - Screen.height + Screen.height/46,Screen.width/3,Screen.height/5),Tuning)) 
		{
				// Loads the scene named Options, which must be in the build.
				Application.LoadLevel("Options");
		}
		
		
		if (GUI.Button (new Rect(Screen.width/2 + Screen.width/6,Screen.height - Screen.height + Screen.height/20,Screen.width/3,Screen.height/3),Logo)) 
		{

		}
		
		
		// The up arrow sits beside the third row, a quarter row height above it.
		if (GUI.Button(new Rect(Screen.width/90,Screen.height/2 - (Screen.height/18 - (Screen.height/12*2.1f)) - (Screen.height/12/4),Screen.width/14,Screen.height/10), upArrow, GUIStyle.none))
		{
			firstPress = true;
			runOnce = true;
			firstPressOnce = false;
			
			// From counter 1 or the initial 0 this wraps to 6 and plays string1.
			counter = counter - 1;
			
			if (counter < 1) counter = 6;
			
			switch (counter) {
			    case 1:
					string6();
					
			        break;
			    case 2:
					string5();
					
			        break;
			    case 3:
					string4();
					
			        break;
				case 4:
					string3();
					
			        break;
				case 5:
					string2();
					
			        break;
				case 6:
					string1();
					
			        break;
			}
		}
		
		if (GUI.Button(new Rect(Screen.width/90,Screen.height/2 - (Screen.height/18 - (Screen.height/12*3.2f)) + (Screen.height/12/4),Screen.width/14,Screen.height/10), downArrow, GUIStyle.none))
		{
			
			// Advances one step once firstPress is set, wrapping 6 back to 1.
			if (firstPress == true) {
				
				counter = counter + 1;
				
				if (counter > 6) counter = 1;
				
				switch (counter) {
				    case 1:
						string6();
						
				        break;
				    case 2:
						string5();
						
				        break;
				    case 3:
						string4();
						
				        break;
					case 4:
						string3();
						
				        break;
					case 5:
						string2();
						
				        break;
					case 6:
						string1();
						
				        break;
				}
			}

			// runOnce is assigned only true in this class, so with the values it sets, execution
			// goes to the else branch.
			if (runOnce == false && counter == 1) {
				firstPress = true;
				runOnce = true;
				firstPressOnce = false;
				string6();
			} else {
				
				firstPress = true;
				runOnce = true;
				
				// Handles the first down press before firstPress is set: counter 0 becomes 1 and
				// string6 plays. After any string5 to string1 press it instead advances from that
				// string's counter.
				if (firstPressOnce == true) {
					
					counter = counter + 1;
					
					if (counter > 6) counter = 1;
					
					switch (counter) {
					    case 1:
							string6();

					        break;
					    case 2:
							string5();

					        break;
					    case 3:
							string4();

					        break;
						case 4:
							string3();

					        break;
						case 5:
							string2();

					        break;
						case 6:
							string1();

					        break;
					}
					
					firstPressOnce = false;
					
				}
				
			}

		}
		
		// Invisible row buttons; each row's y is Screen.height/2 minus (Screen.height/18 minus
		// Screen.height/12 times the row multiplier), using integer division. At height 1200 the
		// row with multiplier 2.1 has y = 600 - (66 - 210) = 744.
		if (GUI.Button(new Rect(Screen.height/7,Screen.height/2 - (Screen.height/18),Screen.width/4,Screen.height/12), "", GUIStyle.none))
		{

			string6();
			
		}
		
		if (GUI.Button(new Rect(Screen.height/7,Screen.height/2 - (Screen.height/18 - (Screen.height/12*1.025f)),Screen.width/4,Screen.height/12), "", GUIStyle.none))
		{

			string5();
			
		}
		
		
		if (GUI.Button(new Rect(Screen.height/7,Screen.height/2 - (Screen.height/18 - (Screen.height/12*2.1f)),Screen.width/4,Screen.height/12), "", GUIStyle.none))
		{
	
			string4();
			
		}
		
		if (GUI.Button(new Rect(Screen.height/7,Screen.height/2 - (Screen.height/18 - (Screen.height/12*3.2f)),Screen.width/4,Screen.height/12), "", GUIStyle.none))
		{

			string3();
			
		}
		
		if (GUI.Button(new Rect(Screen.height/7,Screen.height/2 - (Screen.height/18 - (Screen.height/12*4.3f)),Screen.width/4,Screen.height/12), "", GUIStyle.none))
		{

			string2();
			
		}
		
		if (GUI.Button(new Rect(Screen.height/7,Screen.height/2 - (Screen.height/18 - (Screen.height/12*5.5f)),Screen.width/4,Screen.height/12), "", GUIStyle.none))
		{
			
			string1();
			
		}

 }
	
	public void Main()
	{
		
	}
}
