/*
 * Lets an object pop in: Init collapses its scale to zero, and Update eases it back to the scale
 * recorded in Awake.
 */
using UnityEngine;

public class Size : MonoBehaviour
{
	Vector3 initScale;
	Transform trf;
	Vector3 zeroScale = Vector3.zero;
	Vector3 speed = Vector3.zero;
	bool init = false;

	void Awake ()
	{
		trf = transform;
		initScale = trf.localScale;
	}

	void Update ()
	{
		if (init) {
			// Stops once the scale is within 0.0001 of the target. The smoothing time is tied to
			// the current frame length, not to a fixed duration.
			if ((initScale - trf.localScale).magnitude > 0.0001f) {
				trf.localScale = Vector3.SmoothDamp (trf.localScale, initScale, ref speed, Time.deltaTime * 1.5f);
			} else {
				init = false;
			}
		}		
	}

	public void Init ()
	{		
		init = true;
		trf.localScale = zeroScale;
	}
}
