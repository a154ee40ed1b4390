using System;
using UnityEngine;
using UnityEngine.UI;
using Boo.Lang;

[Serializable]
public class SetAlpha : MonoBehaviour {
	public SpriteRenderer setAlpha;
	public virtual void Start () {
		int alpha = 0;
		// Color is a struct, so it is copied, edited and assigned back for the change to take
		// effect.
		Color color = setAlpha.color;
		color.a = alpha;
		setAlpha.color = color;
	}
	
	public virtual void Update () {
	}
}
