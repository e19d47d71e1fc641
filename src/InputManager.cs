using UnityEngine;

public class InputManager : MonoBehaviour 
{

	// VARIABLES
	public string moveDir = string.Empty;
	public string currDir = string.Empty;
	public Touch touch;
	public int touchCount;
	public float swipeSens;
	public float moveDist = 1;
	public Vector2 direction;

	public bool swiping;
	public bool eventSent;
	public Vector2 lastPosition;

	public bool nextEvent;

	public float sens;


	// Use for initialization
	public void Start() 
	{
		if(Input.touchCount > 0)
		{
			touch = Input.GetTouch(0);
		}

		// Threshold in pixels as a percentage of screen width, e.g. width 1080 and swipeSens 5
		// give 54. Computed once, so later changes to swipeSens are not picked up.
		sens = (Screen.width / 100f) * swipeSens;

	}
	
	// Update is called once per frame
	void Update () 
	{
	
		// check touch count
		touchCount = Input.touchCount;

		// check if there are touches
		if(touchCount > 0)
		{
			// get touch
			touch = Input.GetTouch(0);

			// Only a Began touch starts a swipe. lastPosition stays fixed until the swipe
			// finishes, so distance is measured from the start, not frame to frame. The larger
			// axis wins, and equal x and y count as vertical.
			if(!swiping && touch.phase == TouchPhase.Began)
			{
				
				// turn on swiping
				swiping = true;
				// save the position when the swipe started
				lastPosition = touch.position;
		
			}
			// we are in a swipe
			else if(swiping)
			{
				// detect when the swipe moved or ended
				if(touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
				{
					// calculate distance from beginning of swipe
					direction = touch.position - lastPosition;
					
					// check if distance was enough
					if(direction.magnitude > sens)
					{
						// get direction of movement
						if(Mathf.Abs(direction.x) > Mathf.Abs(direction.y))
						{
							// right or left movement
							if(direction.x > 0)
							{
								// r
								moveDir = _GLOBAL.moveDir[1];
							}
							else
							{
								// l
								moveDir = _GLOBAL.moveDir[0];
							}
						}
						else
						{
							// up or down movement
							if(direction.y > 0)
							{
								// u
								moveDir = _GLOBAL.moveDir[2];
							}
							else
							{
								// d
								moveDir = _GLOBAL.moveDir[3];
							}
						}

						// mark the event
						if(!eventSent)
						{
							// first swipe
							eventSent = true;
						}
						else
						{
							// eventSent stays true after the first swipe, and later swipes set
							// nextEvent instead; neither flag is cleared here.
							nextEvent = true;
						}

						// make settings for next touch
						swiping = false;

					}
					else if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
					{
						// A swipe that ends below the threshold is dropped and leaves moveDir
						// unchanged.
						swiping = false;
					}

				}
			}


		}
	
	}
}
