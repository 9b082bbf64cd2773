/*
 * Drives the main camera through a one-off intro move, a cycle of four saved viewpoints, and a
 * death sequence of shaking followed by a zoom toward a target. Start restores the saved view id
 * from PlayerPrefs, or plays the intro tween when no id is set, and ToggleCamera steps and saves
 * that id. ShakeCam starts the death sequence. Update then runs the tween, the shake and the zoom
 * that the shake's end triggers, all coordinated through shared flags and timers.
 */
using UnityEngine;

using UnityEngine.UI;

using UnityStandardAssets.ImageEffects;

public class CameraScript : MonoBehaviour {

	public Camera mainCam;

	public GameObject target;

	public GameObject cameraBoxCloseup;
	public GameObject cameraBoxLong;
	public GameObject cameraBoxOrthoOne;
	public GameObject cameraBoxOrthoTwo;

	public bool isAtTop;

	private bool isZoominToTarget;
	private bool isShaking;
	private float shakeTimer;

	public float zoomProximity = 1f;
	public float trackSpeedFactor = 0.85f;

	private float maxShakeTime = 1f;
	public float maxShakeValue = 2f;

	private Vector3 shakePos;

	/// <summary>
	/// Static, so the chosen view survives a scene reload; -1 means no view has been chosen and
	/// leads Start into the intro tween.
	/// </summary>
	public static int camPosId = -1;

	public bool followPlayer;

	protected Vector3 startPos;
	protected Vector3 endPos;
	protected float startRot;
	protected float endRot;


	protected bool isCamAnimating;
	protected float tweenTimer;

	protected float initTimer;
	protected float zoomDelayTimer;

	protected bool isPlayerDead;


	private void Start () 
	{
		// On first run this saves view 1 for later launches but leaves camPosId at -1, so this run
		// plays the intro.
		if (PlayerPrefs.GetInt(GameScript.SD_CAMID, -1) == -1)
		{
			PlayerPrefs.SetInt(GameScript.SD_CAMID, 1);
			PlayerPrefs.Save();
		}
		else 
		{
			camPosId = PlayerPrefs.GetInt(GameScript.SD_CAMID);
		}

		Debug.Log("camPosId="+camPosId);

		if(gameObject.GetComponent<MotionBlur>() != null)
		{
			gameObject.GetComponent<MotionBlur>().blurAmount = 0.35f;
		}

		if(PlayerPrefs.GetInt(GameScript.MOTIONBLUR, 0) == 0 && gameObject.GetComponent<MotionBlur>() != null)
		{ 
			gameObject.GetComponent<MotionBlur> ().enabled = false;
		}

		if(camPosId == -1)
		{
			
			Camera.main.transform.position = cameraBoxCloseup.transform.position;
			Camera.main.transform.rotation = cameraBoxCloseup.transform.rotation;

			isCamAnimating = true;

			startPos = cameraBoxCloseup.transform.position;
			endPos   = cameraBoxLong.transform.position;

			startRot = cameraBoxCloseup.transform.rotation.eulerAngles.x;
			endRot = cameraBoxLong.transform.rotation.eulerAngles.x;

		}
		else 
		{
			// ToggleCamera increments before applying, so stepping back one re-applies the saved
			// view; a saved 0 becomes -1, then 0 again.
			camPosId--;
			ToggleCamera();
		}
	}

	public void ShakeCam(float shakeTime)
	{
		isShaking = true;
		isPlayerDead = true;
		shakePos  = this.transform.position;
		shakeTimer = 0;
		maxShakeTime = shakeTime;
		// Cancels the intro tween so Update no longer moves the camera toward the long view during
		// the shake.
		isCamAnimating = false;

		if(gameObject.GetComponent<BloomOptimized>() != null)
		{
			gameObject.GetComponent<BloomOptimized>().enabled = true;
		}

	}
	public void ZoomInToTarget()
	{
		isZoominToTarget = true;
	}

	public void ToggleCamera()

	{
		if(isCamAnimating)
		{
			isCamAnimating = false;
		}
		camPosId++;
		if(camPosId > 3)
		{ 
			camPosId = 0;
		}

		PlayerPrefs.SetInt(GameScript.SD_CAMID,camPosId);
		PlayerPrefs.Save();

		switch(camPosId)
		{
		case 0:
			Camera.main.orthographic = false;
			Camera.main.nearClipPlane = 0.01f;
			Camera.main.transform.position = cameraBoxCloseup.transform.position;
			Camera.main.transform.rotation = cameraBoxCloseup.transform.rotation;
			break;
		case 1:
			Camera.main.orthographic = false;
			Camera.main.nearClipPlane = 0.01f;
			Camera.main.transform.position = cameraBoxLong.transform.position;
			Camera.main.transform.rotation = cameraBoxLong.transform.rotation;
			break;
		case 2:
			Camera.main.orthographic = true;
			// Orthographic cameras accept a negative near plane, which keeps geometry slightly
			// behind the box position visible.
			Camera.main.nearClipPlane = -20f;
			Camera.main.transform.position = cameraBoxOrthoOne.transform.position;
			Camera.main.transform.rotation = cameraBoxOrthoOne.transform.rotation;
			break;
		case 3:
			Camera.main.orthographic = true;
			Camera.main.nearClipPlane = -20f;
			Camera.main.transform.position = cameraBoxOrthoTwo.transform.position;
			Camera.main.transform.rotation = cameraBoxOrthoTwo.transform.rotation;
			break;
		}

	}

	void Update () 
	{
		
		initTimer += Time.deltaTime;
		// The tween starts 0.65 s after load; tweenTimer grows by 2 per second and easing returns
		// tweenTimer/4, so the move takes 2 s.
		if(isCamAnimating && initTimer > 0.65f)
		{ 
			tweenTimer += 2f*Time.deltaTime;
			Camera.main.transform.position = startPos + (endPos-startPos)*easing(tweenTimer,0,1,4);
			// Only pitch about the x axis is interpolated, so any yaw or roll of the boxes is not
			// carried over.
			Camera.main.transform.rotation = Quaternion.AngleAxis(startRot + (endRot-startRot)*easing(tweenTimer,0,1,4), Vector3.right);
			if(tweenTimer > 4f)
			{
				// Snap to the exact end view, since the last step can overshoot.
				Camera.main.transform.position = endPos;
				Camera.main.transform.rotation = Quaternion.AngleAxis(endRot,Vector3.right);
				isCamAnimating = false;
				isAtTop = true;
			}

		} 

		if(isZoominToTarget)
		{
			// The zoom first waits 1.25 s; zoomDelayTimer is not reset, so any later zoom starts
			// at once.
			if(zoomDelayTimer > 1.25f){ 

				// Squared distance is compared, so zoomProximity 1 stops at 1 unit and 4 stops at
				// 2 units.
				if((target.transform.position - this.transform.position).sqrMagnitude > zoomProximity) 
				{

					Vector3 nextPos = this.transform.position;
					// Moves a fixed fraction of the remaining gap each frame, an ease-out
					// approach: at 60 fps with 0.85 it covers about 1.4% per frame.
					nextPos += (target.transform.position - this.transform.position)*trackSpeedFactor*Time.deltaTime;
					this.transform.position = nextPos;
				}
				else 
				{
					isZoominToTarget = false;
					if(gameObject.GetComponent<BloomOptimized>() != null)
					{
						gameObject.GetComponent<BloomOptimized>().enabled = false;
					}

				}
			}
			else 
			{
				zoomDelayTimer += Time.deltaTime;
			}
		}

		if(isShaking)
		{
			// A fresh XY offset around the stored position is picked each frame instead of being
			// added to the last one, each axis up to maxShakeValue.
			var shakeVec = this.shakePos + Random.value*maxShakeValue*getRandomVector();
			this.transform.position = shakeVec; 
			shakeTimer += Time.deltaTime;
			if(shakeTimer > maxShakeTime)
			{
				shakeTimer = 0;
				isShaking = false;
				// The end of the shake hands straight over to the zoom.
				ZoomInToTarget();
			}
		}
		if(isZoominToTarget)
		{
			// Runs after the shake and zoom moves so the camera faces the target from its final
			// position for this frame.
			this.transform.LookAt (target.transform);
		}

	}

	private float easing(float t, float b, float c, float d) 
	{
		// Linear rather than eased, b + c*t/d: t=2, d=4 gives 0.5.
		return c*t/d + b;
	}
	private Vector3 getRandomVector()
	{
		return new Vector3( Random.value*2-1f, Random.value*2-1f, 0);
	}
}
