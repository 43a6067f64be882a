/*
 * Pooled ship sprite. On each enable it grows from zero scale to 9.5, holding still while paused,
 * and every frame it turns to face its direction of travel. TimeScaleChangedHandler pauses or
 * replays its particle systems.
 */
using UnityEngine;
using System.Collections;

public class ship : MonoBehaviour
{
	private Vector3 lastPos;
	private bool pause = false;
	public ParticleSystem[] particles;
	private float targetAngle;
	float where;
	float forlerp;
	public void TimeScaleChangedHandler(bool value)
	{
		foreach(ParticleSystem p in particles)
		{
			if(value)
				p.Pause();
			else
				p.Play ();
		}
		pause = value;
	}
	void OnEnable()
	{
		StartScaling();
	}
	void OnDisable()
	{
		StopAllCoroutines();
	}

	void LateUpdate()
	{
		if (lastPos != transform.position) {
			Vector3 move = transform.position - lastPos;
			if (move != Vector3.zero) {
				// Atan2 of this frame's movement gives the heading in degrees around Z, so moving
				// straight up gives 90.
				targetAngle = Mathf.Atan2 (move.y, move.x) * Mathf.Rad2Deg;
				transform.rotation = Quaternion.AngleAxis (targetAngle, Vector3.forward);
			}
			lastPos = transform.position;
		}
	}

	public void StartScaling()
	{
		StartCoroutine(Scaling());
	}

	IEnumerator Scaling()
	{
		transform.localScale = Vector2.zero;
		while(true)
		{
			if(!pause)
			{
				transform.localScale = transform.localScale + new Vector3(Time.deltaTime*20,Time.deltaTime*20);
				if(transform.localScale.x >=9.5f)
				{
					transform.localScale = new Vector2(9.5f,9.5f);
					break;
				}
				yield return new WaitForFixedUpdate();
			}
			else
				yield return null;
		}
	}
}
