/*
 * Animates a fill bar by scaling fillTransform on x toward percentage, either eased over time in
 * FixedUpdate or set at once when isAnimating is off.
 */
using UnityEngine;

public class MeterUI : MonoBehaviour
{
	public RectTransform fillTransform;
	public float animPercent = 0f;
	
	private bool isDirty = false;
	private Vector3 localScale;
	
	private float startScaleX;
	private float animScaleX;
	private float scaleX;
	
	private float elapsedTime;
	private float duration;
	public bool isAnimating = true;
	public float speed = 2f;
	public float minSpeed = 1f;
	
	[SerializeField]
	private float _percentage;
	public float percentage
	{
		get { return _percentage; }
		set
		{
			_percentage = value;
			animPercent = 0;
			
			if (isAnimating)
			{
				startScaleX = scaleX;
				animScaleX = _percentage - startScaleX;
				
				elapsedTime = 0f;
				// Duration grows with the distance to travel and is clamped to at least minSpeed.
				// Going from 0 to 0.8 at speed 2 gives 1.6, while 0.8 to 0.9 gives 0.2, which is
				// raised to 1. A shrinking bar gives a negative value, so it also uses minSpeed.
				duration = speed * animScaleX;
				if (duration < minSpeed)
				{
					duration = minSpeed;
				}
				
				isDirty = true;
			}
			else
			{
				scaleX = _percentage;
				Draw();
			}
		}
	}
	
	void Awake()
	{
		localScale = fillTransform.localScale;
		// Internally the bar starts empty, whatever the transform's current x scale is.
		scaleX = 0;
	}
	
	void FixedUpdate()
	{
		if (isDirty)
		{
			elapsedTime += Time.deltaTime;
			float time = elapsedTime / duration;
			
			// SmoothStep eases in and out; once time reaches 1 the bar lands exactly on the target
			// and animation stops.
			animPercent = Mathf.SmoothStep(0, 1, time);
			if (animPercent >= 1f)
			{
				animPercent = 1f;
				isDirty = false;
			}
			
			scaleX = startScaleX + (animPercent * animScaleX);
			Draw();
		}
	}
	
	private void Draw()
	{
		localScale.x = scaleX;
		fillTransform.localScale = localScale;
	}
}
