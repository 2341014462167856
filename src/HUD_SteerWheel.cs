/*
 * Turns a touch or mouse drag into a steering-wheel angle, or, under other steering settings, into
 * held screen halves or device tilt. Update picks the mode from GameSettings.STEERING_TYPE: 0
 * tracks a drag (onAndroid on Android, onPC elsewhere) and shows wheelAngle as the RectTransform's
 * z rotation, while other values go through DrawButton. While dragging, each frame compares the
 * pointer's angle around wheelCenter with the previous frame's angle, applies the difference and
 * clamps the result to ±maximumAngle. A released wheel turns back to zero at wheelFreeSpeed
 * degrees per second. The static INSTANCE lets GetAngle and Reset reach the wheel that started
 * last.
 */
using UnityEngine;
public class HUD_SteerWheel : MonoBehaviour {
	
	public Texture2D wheelTexture;
	public float wheelAngle;
	private bool wheelBeingHeld;
	private Rect wheelPosition;
	private Rect wheelTouchPosition;
	private Vector2 wheelCenter;
	private float wheelTempAngle;
	public float maximumAngle = 500;
	public float wheelSize = 256;
	public Vector2 deltaPivot = Vector2.zero;
	public float wheelFreeSpeed = 200;
	public bool visible = true;
	public static HUD_SteerWheel INSTANCE;
	private int fingerId=-1;
	public float steerPower = 1.2f;
	
	private Touch androidTouch;
	private Touch touchFinger;
	private const float scale = 1;
	private float marginBottom;
	public Texture2D backTexture;
	private static float power;
	private float accelerate;
	private const float accelerateSpeed = 5;
	private int steerType = 1;
	
	public float axisValue = 1;
	public float responseSpeed = 3;
	public float returnToCentreSpeed = 3;
	
	private Rect rect = new Rect (0, 0, 750, 340);
	public float marginRight = 10;
	
	void Start () {
		INSTANCE = this;
		StartPCButtons();
		// Scales a 280-pixel wheel from a 960-wide reference, so a 1920-wide screen gives 560.
		wheelSize = 280 * (Screen.width/960.0f);
		wheelBeingHeld = false;
		// Both rects are in GUI coordinates (y from the top) and share a corner, so the touch area
		// extends 1.5 times further right and down than the drawn wheel.
		wheelPosition = new Rect(10, Screen.height - wheelSize-10, wheelSize, wheelSize);
		wheelTouchPosition = new Rect(10, Screen.height - wheelSize-10, wheelSize*1.5f, wheelSize *1.5f);
		GetComponent<RectTransform>().localEulerAngles = new Vector3(0,0,0);
		// Converts the centre back to screen coordinates (y up) to match touch and mouse
		// positions; with height 1080 and size 560, y = 1080 - 510 - 280 = 290.
		wheelCenter = new Vector2(wheelPosition.x + (wheelPosition.width*0.5f), Screen.height - wheelPosition.y - (wheelPosition.height*0.5f));
		wheelAngle = 0;
	}
	void OnEnable(){
		fingerId = -1;
		wheelBeingHeld = false;
		wheelAngle = 0;
		GetComponent<RectTransform>().localEulerAngles = new Vector3(0,0,wheelAngle);
	}
	void OnDisable(){
	}
	
	void Update () {
		if(GameSettings.STEERING_TYPE == 0){
			if(Application.platform == RuntimePlatform.Android) {
				onAndroid();        
			}
			else{
				onPC();
			}
			GetComponent<RectTransform>().localEulerAngles = new Vector3(0,0,wheelAngle);
		}else{
			DrawButton();
		}

	}
	
	void OnGUI () {
    }
	
	void onAndroid(){
		int count = Input.touchCount;
		for(int i = 0;i<count;i++){
			Touch touch = Input.GetTouch(i);
			if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
				if(touch.fingerId == fingerId){
					fingerId = -1;
				}
				// Release current id
			}
			
		}
		if(fingerId==-1){
			for(int i = 0;i<count;i++){
				Touch touch = Input.GetTouch(i);
				if(touch.phase == TouchPhase.Began) {
							// Touch y is flipped so it can be tested against the GUI-space rect.
							if(wheelTouchPosition.Contains(new Vector2(touch.position.x,Screen.height-touch.position.y))){
								fingerId = touch.fingerId; // Lock in on the first touch that started in your zone
								touchFinger = touch;
								// Seeds the previous angle so the first tracked frame measures
								// movement from the touch-down point rather than jumping.
								wheelTempAngle = Vector2.Angle (Vector2.up, new Vector2(touch.position.x - wheelCenter.x, touch.position.y - wheelCenter.y));
								break;
							}
				}
				
			}
			if(!Mathf.Approximately(0,wheelAngle)){
				float add=wheelFreeSpeed*Time.deltaTime;
				if(Mathf.Abs(add)>Mathf.Abs(wheelAngle)){
					wheelAngle = 0;
					// Returning here also skips the tracking block below for this frame.
					return;
				}else{
					if(wheelAngle>0){
						wheelAngle-=add;
					}else{
						wheelAngle+=add;
					}
				}
			}
		}
		if(fingerId>-1){
			Vector2 targetTouch = new Vector2();
			for(int i = 0;i<count;i++){
				Touch touch = Input.GetTouch(i);
				if(touch.fingerId==fingerId) {
					targetTouch = touch.position;
				}
				
			}
			
			// Vector2.Angle is unsigned (0 to 180), so the pointer's side of the centre picks the
			// sign: on the right, going from 90 to 100 subtracts 10.
			float angle = Vector2.Angle (Vector2.up, targetTouch - wheelCenter);
			// Within 20 pixels of the centre no rotation is applied, but the stored angle is still
			// refreshed below.
			if(Vector2.Distance(targetTouch,wheelCenter)>20){
				
				if (targetTouch.x > wheelCenter.x) {
					wheelAngle -= (angle - wheelTempAngle);
				} else {
					wheelAngle += (angle - wheelTempAngle);
				}
			}
			if (wheelAngle > maximumAngle) {
				wheelAngle = maximumAngle;
			} else if (wheelAngle < -maximumAngle) {
				wheelAngle = -maximumAngle;
			}
			
			wheelTempAngle = angle;
		}
	}
	
	/// <summary>
	/// Same rotation rules as the touch path; mouse-up is checked after the frame's rotation is
	/// applied.
	/// </summary>
	void onPC(){
		if (wheelBeingHeld) {
			Vector2 point = Input.mousePosition;
			float angle = Vector2.Angle (Vector2.up, point - wheelCenter);
			
			if(Vector2.Distance(point,wheelCenter)>20){
				
				if (point.x > wheelCenter.x) {
					wheelAngle -= (angle - wheelTempAngle);
				} else {
					wheelAngle += (angle - wheelTempAngle);
				}
			}
			if (wheelAngle > maximumAngle) {
				wheelAngle = maximumAngle;
			} else if (wheelAngle < -maximumAngle) {
				wheelAngle = -maximumAngle;
			}
			
			wheelTempAngle = angle;
			if (Input.GetMouseButtonUp(0)) {
				wheelBeingHeld = false;
			}
		} else {
			if (Input.GetMouseButtonDown(0)) {
				if (wheelTouchPosition.Contains (new Vector2 (Input.mousePosition.x, Screen.height - Input.mousePosition.y))) {
					wheelBeingHeld = true;
					wheelTempAngle = Vector2.Angle (Vector2.up, new Vector2 (Input.mousePosition.x - wheelCenter.x, Input.mousePosition.y - wheelCenter.y));
				}
			}
			if(!Mathf.Approximately(0,wheelAngle)){
				float add=wheelFreeSpeed*Time.deltaTime;
				if(Mathf.Abs(add)>Mathf.Abs(wheelAngle)){
					wheelAngle = 0;
				}else{
					if(wheelAngle>0){
						wheelAngle-=add;
					}else{
						wheelAngle+=add;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Normalises and flips the sign: wheelAngle -250 with maximumAngle 500 and steerPower 1.2
	/// gives 0.6; returns 0 without an instance.
	/// </summary>
	public static float GetAngle(){
		if(!INSTANCE) return 0;
		return -(INSTANCE.wheelAngle/INSTANCE.maximumAngle*INSTANCE.steerPower);
	}
	
	public static void Reset(){
		if(!INSTANCE) return;
		INSTANCE.wheelAngle = 0;
	}
	
	/// <summary>
	/// Scales the 750x340 button area by the level's Y scale and anchors it to the bottom-left
	/// corner, offset right by marginRight.
	/// </summary>
	private void StartPCButtons(){
		rect.width *= LevelSettings.getScaleY();
		rect.height *= LevelSettings.getScaleY();
		rect.x = 0;
		rect.y = Screen.height- rect.y*LevelSettings.getScaleY() ;
		rect.x+=rect.width*0;
		rect.y-=rect.height;
		rect.x+=marginRight;
		rect.y-=marginBottom;
	}
	
	
	private void DrawTextures(){
		GUI.DrawTexture(new Rect(rect.x, rect.y, rect.width, rect.height), backTexture);
	}
	
	private void DrawButton(){
		// Sets the return speed when nothing is pressed; a touch below overrides it with 160 for
		// the left half or -160 for the right half.
		responseSpeed = 360;
		bool isOn = false;
		int count = Input.touchCount;
		for(int i = 0;i<count;i++){
			Touch touch = Input.GetTouch(i);
			if(inRect(touch.position.x, Screen.height-touch.position.y, new Rect(rect.x, rect.y, rect.width/2, rect.height))){
				responseSpeed = 160;
				isOn = true;
			}else if(inRect(touch.position.x, Screen.height-touch.position.y, new Rect(rect.x+rect.width/2, rect.y, rect.width/2, rect.height))){
				responseSpeed = -160;
				isOn = true;
			}
		}
		
		if(isOn){
				// A negative step makes MoveTowards push away from 180, so the right half drives
				// the angle negative; at deltaTime 0.02 each frame moves 11.2 degrees.
				wheelAngle = Mathf.MoveTowards(wheelAngle, 180, responseSpeed*Time.deltaTime*3.5f);
		}else{
			wheelAngle = Mathf.MoveTowards(wheelAngle, 0, responseSpeed*Time.deltaTime*3.5f);
		}
		
		if(GameSettings.STEERING_TYPE == 2){
			// Tilt overrides the button result: acceleration.x of 0.5 gives -108.
			wheelAngle = -Input.acceleration.x * 180 * 1.2f;
		}
		// The clamp also bounds the right-half push, which has no target of its own.
		if(wheelAngle > maximumAngle)
			wheelAngle = maximumAngle;
		if(wheelAngle < -maximumAngle)
			wheelAngle = -maximumAngle;
		
	}
	
	private bool inRect(float px,float py,Rect rec){
		// Strict comparisons leave points on the edges outside the rect.
		if(px<rec.x+rec.width && px>rec.x && py < rec.y + rec.height && py>rec.y){
			return true;
		}
		return false;
	}
}
