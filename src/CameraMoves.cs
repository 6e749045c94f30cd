/*
 * Controls the main camera with WASD or arrow keys, middle-mouse dragging and the scroll wheel,
 * and ignores input while any menu is open. Zoom is stored in general.cameraDistance and applied
 * as the orthographic size. A sky background follows the camera and scales with zoom and screen
 * size. A child audio listener is kept at z equal to minus the zoom distance, so what is heard
 * depends on the zoom.
 */
using UnityEngine;

public class CameraMoves : MonoBehaviour {

	float cameraDistanceMax;
	float cameraDistanceMin;
	float scrollSpeed;

	public float defaultCameraDistance ;

	GameObject listener;
	GameObject skyObject;
	Transform skyTrans;
	Transform camTrans;
	Vector3 mousePos;
	float skyTransMultiplier;

	GameObject manager;
	General general;
	
	void Awake () {
		manager = GameObject.Find ("Manager");
		general = manager.GetComponent<General>();
		camTrans = Camera.main.transform;
		listener = transform.FindChild("Listener").gameObject;
		skyObject = GameObject.Find ("SkyBackground");
		skyTrans = skyObject.transform;

		cameraDistanceMax = 70;
		cameraDistanceMin = 1;
		defaultCameraDistance = 7;
		ResetCameraDistance();
		scrollSpeed = 4;
	}
	
	void Update () {
	
		if ( general.manageUI.activeMenu != 0 ) {
			return;
		}

		ChangeZoom ( Input.GetAxis("Mouse ScrollWheel"));
		Camera.main.orthographicSize = general.cameraDistance;

		float deltaHorizontal = 0, deltaVertical = 0;
		// Pan speed grows with zoom and frame time. At distance 7 and 60 fps, a step is 7 × 5 / 60
		// ≈ 0.58 units per frame. When opposite keys are held, D wins over A and S wins over W,
		// because those checks come later.
		float factor = general.cameraDistance * 5f * Time.deltaTime;
		if ( Input.GetKey (KeyCode.A) || Input.GetKey (KeyCode.LeftArrow) ) {
			deltaHorizontal = -factor;
		}
		if ( Input.GetKey (KeyCode.D) || Input.GetKey (KeyCode.RightArrow) ) {
			deltaHorizontal = factor;
		}
		if ( Input.GetKey (KeyCode.W) || Input.GetKey (KeyCode.UpArrow) ) {
			deltaVertical =  factor;
		}
		if ( Input.GetKey (KeyCode.S) || Input.GetKey (KeyCode.DownArrow) ) {
			deltaVertical = -factor;
		}
		camTrans.Translate( new Vector3 (deltaHorizontal, deltaVertical, 0));

	
		// Dragging shifts the camera by the world distance between the last and current mouse
		// positions. mousePos is updated every frame so that the first drag frame does not jump.
		if (Input.GetMouseButton(2)){
			Vector3 difference = FromMainScreenToWorld(mousePos) - FromMainScreenToWorld (Input.mousePosition);
			camTrans.Translate(difference);
		}
		mousePos = Input.mousePosition;
		
		skyTrans.Translate (new Vector3(camTrans.position.x, camTrans.position.y, skyTrans.position.z) - skyTrans.position);
		
		// The scale factor is 1 when the larger screen side is 1920 pixels. For example, it is
		// about 0.667 when that side is 1280 pixels.
		skyTransMultiplier = Mathf.Max(Screen.width, Screen.height) / 1920f;
		
		float skyScale = 0.5f * general.cameraDistance * skyTransMultiplier ;
		skyTrans.localScale = new Vector3(skyScale, skyScale, 1);
		
		
	}

	Vector3 FromMainScreenToWorld ( Vector3 v ) {
		return Camera.main.ScreenToWorldPoint(v);
	}

	public void ResetCameraDistance () {
		general.cameraDistance = defaultCameraDistance;
		MoveAudioListenerInScene ();
	}
	
	public float DistanceFromV2Point ( Vector2 v2 ) {
		return Vector2.Distance(v2, new Vector3 (camTrans.position.x, camTrans.position.y, 0));
	}
	public void ToV3Point ( Vector3 v3 ) {
		// Moves the camera by the offset from this object's own position to the target, keeping
		// the current depth.
		camTrans.Translate(new Vector3 (v3.x, v3.y, transform.position.z) - transform.position);
	}
	public void ToCircle ( Circle c ) {
		camTrans.Translate(new Vector3 (c.currentPos.x, c.currentPos.y, transform.position.z) - transform.position);
	}
	
	public void ChangeZoom ( float scrollDelta ) {
		

		// Zoom steps get larger as the camera zooms out. At distance 7 the factor is 1.1³ ≈ 1.33,
		// so a 0.1 scroll zooms in by about 0.53; at distance 70 the factor reaches 8.
		general.cameraDistance -= scrollDelta * scrollSpeed * Mathf.Pow(1 + general.cameraDistance / cameraDistanceMax,3);

		general.cameraDistance = Mathf.Clamp(general.cameraDistance, cameraDistanceMin, cameraDistanceMax );
		
		MoveAudioListenerInScene ();
	}
	
	void MoveAudioListenerInScene () {
		float ZOfAudioListener = -general.cameraDistance;
		// Shifts the listener along z only, placing it at minus the current distance.
		listener.transform.Translate(new Vector3(0, 0, ZOfAudioListener - listener.transform.position.z) );
	}

	
}
