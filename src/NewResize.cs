/*
 * Scales this object once at start to the orthographic camera's view, dividing world width by
 * 18.75 and world height by 10.5.
 */
using System;
using UnityEngine;

[Serializable]
public class NewResize : MonoBehaviour {
	public virtual void Start () {
		float worldScreenHeight = Camera.main.orthographicSize * 2.0f;
		// World width follows the screen aspect: an orthographic size of 5 on a 1920x1080 screen
		// gives height 10 and width about 17.78.
		float worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;
		transform.localScale = new Vector2(worldScreenWidth/(15+3.75f),worldScreenHeight/(10+.5f));
	}
	
	public virtual void Update () {
	}
}
