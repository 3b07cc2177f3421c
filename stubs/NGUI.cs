// Stand-in for the NGUI user-interface asset (not to be had here): labels, sprites and textures are
// components that the scripts switch on and off, and a scale tween; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
}

public class UITexture : UIWidget
{
}

/// <summary>Animates localScale from `from` to `to` (forward) or back, over `duration` unscaled seconds.</summary>
public class TweenScale : MonoBehaviour
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;
	public float duration = 1f;
	/// <summary>0 at `from`, 1 at `to`.</summary>
	public float factor;
	float direction;

	public void Play(bool forward)
	{
		direction = forward ? 1f : -1f;
	}

	void Update()
	{
		if(direction == 0)
			return;
		factor = System.Math.Clamp(factor + direction * Time.unscaledDeltaTime / duration, 0f, 1f);
		transform.localScale = from * (1 - factor) + to * factor;
		if(factor == 0 || factor == 1)
			direction = 0;
	}
}

public static class NGUITools
{
	public static float soundVolume = 1f;
}
