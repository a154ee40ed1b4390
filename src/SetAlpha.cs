/*
 * Hides the assigned sprite at start by zeroing its alpha, writing the edited color copy back.
 */
using System;
using UnityEngine;

[Serializable]
public class SetAlpha : MonoBehaviour {
	public SpriteRenderer setAlpha;
	public virtual void Start () {
		Color color = setAlpha.color;
		color.a = 0;
		setAlpha.color = color;
	}
	
	public virtual void Update () {
	}
}
