/*
 * Lets the user move, spin and scale one of several objects carrying this component through
 * EasyTouch gestures. Every instance adds its handlers to EasyTouch's static events in OnEnable
 * and removes them in OnDisable and OnDestroy, so every instance hears every gesture. A touch
 * start stores the picked object in selectedGameObject, and each handler acts only when that
 * object is its own. The two-finger swipe and pinch handlers share touchType, which keeps one
 * gesture as rotation or zoom until an end or two-finger lift event resets it to None. Start adds
 * a collider sized by tag and places the object along x.
 */
using UnityEngine;
using System.Collections;

using HedgehogTeam.EasyTouch;



public class MobileTouch : MonoBehaviour {

	private string label;

	public GameObject selectedGameObject;

	//是否当前正在接收touch事件
	private bool isFirstTouch;

	public enum TouchType{
		TouchTypeNone,//无touchtype=mofidy
		TouchTypeMove, //平移、缩放
		TouchTypeSwipe,//横向滑动，y轴旋转
		TouchTypeZoom//放大、缩小
	}

	/// <summary>
	/// Starts as TouchTypeNone by default; set by On_Swipe and On_Pinch and cleared by the end
	/// events.
	/// </summary>
	private TouchType touchType;


	private GameObject icon;  

	void Start () {
			
		if(this.gameObject.GetComponent<EasyTouch>()==null ){
			
			this.gameObject.AddComponent<EasyTouch>();
			
		}
		
		// The collider is added on every Start, whether or not the object already has one, and the
		// touch handlers later switch it on and off.
		BoxCollider boxCollider = this.gameObject.AddComponent<BoxCollider>();
		Debug.Log ("[人像GOTAG]="+this.gameObject.tag);
		if (this.gameObject.tag.Equals ("MeshWithoutScale")) {
			boxCollider.size = new Vector3 (16.5f,50f,16.5f);
			boxCollider.center = new Vector3 (0, 25, 0);
		} else {
			
			boxCollider.size = new Vector3 (1000, 3000, 1000);
			boxCollider.center = new Vector3 (0, 1500, 0);
		}

		// The layout index is the count of MobileTouch objects without the ARMesh tag, minus one;
		// an index of 2 gives x = 0.8 and an index of 3 gives x = -1.6. From index 5 upward x
		// stays 0.
		if (this.gameObject.tag != "ARMesh" && this.gameObject.tag != "UMA") {
			ArrayList arrayList = this.gameObjects ();
			int currentIndex = arrayList.Count - 1;
			float k = 0.8f;
			float x = 0.0f;
			if (currentIndex == 0){
				x = 0f;
			}else if(currentIndex == 1){
				x = -1f*k;
			}else if(currentIndex == 2){
				x = 1f*k;
			}else if(currentIndex == 3){
				x = -2f*k;
			}else if(currentIndex == 4){
				x = 2f*k;
			}
			this.transform.position = new Vector3 (x, 0f, 0f);
		}
	} // Start end
	
	// Update is called once per frame
	void Update () {



	}//Update end

	void Awake() {
		
		// This frame rate applies to the whole application, not just this object.
		Application.targetFrameRate = 30;
	}//Awake end
	

	void OnEnable()
	{
		EasyTouchSubscribe ();
	}
	void OnDisable()
	{
		EasyTouchUnsubscribe ();
	}
	void OnDestroy()
	{
		EasyTouchUnsubscribe ();
	}
	private void EasyTouchSubscribe()
	{
		EasyTouch.On_TouchUp2Fingers += On_TouchUp2Fingers;
		EasyTouch.On_Pinch += On_Pinch;
		EasyTouch.On_PinchEnd += On_PinchEnd;
		EasyTouch.On_Swipe += On_Drag;
		
		EasyTouch.On_Swipe2Fingers += On_Swipe;
		EasyTouch.On_SwipeStart2Fingers += On_Swipe_Start;
		EasyTouch.On_SwipeEnd2Fingers += On_Swipe_End;



		EasyTouch.On_SimpleTap += EasyTouch_On_SimpleTap;

		EasyTouch.On_TouchStart += On_TouchStart;
		EasyTouch.On_TouchDown += On_TouchDown;
	}//EasyTouchSubscribe end
	
	public void EasyTouchUnsubscribe()
	{

		EasyTouch.On_TouchUp2Fingers -= On_TouchUp2Fingers;
		EasyTouch.On_Pinch -= On_Pinch;
		EasyTouch.On_PinchEnd -= On_PinchEnd;
		EasyTouch.On_Swipe -= On_Drag;
		
		EasyTouch.On_Swipe2Fingers -= On_Swipe;
		EasyTouch.On_SwipeStart2Fingers -= On_Swipe_Start;
		EasyTouch.On_SwipeEnd2Fingers -= On_Swipe_End;
		// On_Swipe2Fingers is removed here a second time; removing a handler that is no longer
		// attached changes nothing.
		EasyTouch.On_Swipe2Fingers -= On_Swipe;

		EasyTouch.On_SimpleTap -= EasyTouch_On_SimpleTap;

		EasyTouch.On_TouchStart -= On_TouchStart;
		EasyTouch.On_TouchDown -= On_TouchDown;
	}//EasyTouchUnsubscribe end


	/// <summary>
	/// 点击Press
	/// </summary>
	void EasyTouch_On_SimpleTap(Gesture gesture){

		Debug.Log ("[On_Swipe_Start]:"+gesture.pickedObject);

	}//EasyTouch_On_SimpleTap end



	
	void On_DragStart(Gesture gesture){
		
		Debug.Log ("[On_DragStart]");
		if (selectedGameObject != this.gameObject) {
			
			return;
			
		}
		
		// The gesture's movement since the last frame goes into GetWorldPos, which treats it as a
		// screen point.
		Vector2 offset = gesture.deltaPosition;
		Vector3 worldPos = GetWorldPos(offset);
		this.transform.Translate(worldPos);


	}//On_DragStart end


	void On_TouchStart(Gesture gesture)
	{

		//捕获当前正在操作的GameObjcet
		Debug.Log ("[On_TouchStart]");
		try {
			
			// Only a touch that begins on this object sets isFirstTouch, so a later hold drags the
			// object only if the touch began on it.
			if(this.gameObject!=null && gesture.pickedObject == this.gameObject) {
				
				Debug.Log(this.gameObject);
				
				isFirstTouch = true;
				
				
				
			}else {
				
				isFirstTouch = false;
				
			}

			GameObject go = gesture.pickedObject;

			
			// Every instance runs this and stores the same picked object. That object's collider
			// is switched off and every other MobileTouch object's collider is switched back on,
			// so at most one is off at a time.
			if(go != null && go.GetComponent<MobileTouch>() != null) { selectedGameObject = go;
				selectedGameObject.GetComponent<BoxCollider>().enabled = false;
				EnableOtherGameObjectsCollider ();
			}
			
		} catch {
			
			Debug.Log ("[On_TouchStart]Exception");
			
		}//try catch end
		

	}//On_TouchStart end

	void On_TouchDown(Gesture gesture)
	{
		
		Debug.Log ("[On_TouchDown]");
		
		//超过一秒为press，而不是swipe，因此在press情况下完成drag事件
		
		if (isFirstTouch) {
			
			Debug.Log ("[On_TouchDown]=>[On_Drag]");
			
			// A press that stays on the object is handled as a drag, using the same movement math
			// as a one-finger swipe.
			On_Drag(gesture);
			
		}
		
	}//On_TouchDown end


	void On_Drag(Gesture gesture){

		Debug.Log ("[On_Drag]");
		if (selectedGameObject != this.gameObject ) {
			return;

		}

		Debug.Log (gesture.pickedObject);

		// Two or more fingers are left to the pinch and two-finger swipe handlers.
		if(gesture.touchCount >= 2)
			return;

		Vector2 offset = gesture.deltaPosition;
		// Vertical finger movement is divided by 100 and then halved. It moves the object up and
		// back by the same amount, and upward steps stop once y is above 2.4.
		float dy = offset.y / 100;
		float step = dy / 2;
		step = this.transform.position.y > 2.4 && step > 0 ? 0 : step;


		// With a movement of (60, 40), x moves by -0.5 and step is 0.2, so the world offset is
		// (-0.5, 0.2, -0.2).
		Vector3 pos3 = new Vector3 (-offset.x / 120, step, -step);


		this.transform.Translate (pos3, Space.World);

	}//On_Drag end


	void On_Swipe_Start(Gesture gesture){
	
		Debug.Log ("[On_Swipe_Start]");
	}//On_Swipe_Start end


	void On_Swipe(Gesture gesture){
		
		if (selectedGameObject != this.gameObject) {
			
			return;
		}
		// A pinch that has already claimed touchType as Zoom blocks rotation until an end event
		// resets it.
		if (touchType == TouchType.TouchTypeNone || touchType == TouchType.TouchTypeSwipe) {
			touchType = TouchType.TouchTypeSwipe;
			if(gesture.swipe.Equals(EasyTouch.SwipeDirection.Left) || gesture.swipe.Equals(EasyTouch.SwipeDirection.Right)){
				
				float l =  - gesture.deltaPosition.x;
				
				Debug.Log ("[On_Swipe]length:"+l);
				
				
				// Only left or right swipes rotate the object around its own up axis: a movement
				// of 20 pixels gives -5 degrees.
				this.transform.Rotate(Vector3.up,l/4,Space.Self);
				
			}
		}

	}//On_Swipe end

	void On_Swipe_End(Gesture gesture){
		Debug.Log ("[On_Swipe_End]");
		touchType = TouchType.TouchTypeNone;
	}//On_Swipe_End end
	

	void On_Pinch(Gesture gesture){

		Debug.Log ("[On_Pinch]");

		if (selectedGameObject != this.gameObject) {
			
			return;
			
		}


		if (touchType == TouchType.TouchTypeNone || touchType == TouchType.TouchTypeZoom) {
			// Since step is 5 divided by the scale, the growth is the scale times deltaPinch times
			// deltaTime, divided by 5. At scale 1 with deltaPinch 10 and deltaTime 1/30, the scale
			// becomes about 1.067, so larger objects grow faster.
			float step = 1f / this.transform.localScale.x * 5;

			var x = this.transform.localScale.x + (gesture.deltaPinch * Time.deltaTime/step);

			// The floor keeps the scale above zero, so a strong pinch inward can never flip or
			// flatten the object.
			x = x < 0.0001f ? 0.0001f : x;


			this.transform.localScale = new Vector3(x, x, x);
			touchType = TouchType.TouchTypeZoom;
		}


	}//On_Pinch end


	void On_PinchEnd(Gesture gesture){
		Debug.Log ("[On_Pinch_End]");
		touchType = TouchType.TouchTypeNone;
	}//On_PinchEnd end

	//根据不同抬起个数判断响应
	void On_TouchUp2Fingers(Gesture gesture){
		Debug.Log ("[On_TouchUp2Fingers]");
		touchType = TouchType.TouchTypeNone;
	}//On_TouchUp2Fingers end


	void On_Test(Gesture gesture){
		
		if(gesture.pickedObject == this.gameObject) {
			
		}
		
	}//On_Test end


	void EasyTouch_On_SwipeEnd(Gesture gesture)
	{

		Debug.Log (gesture.swipe);
		
	}
	


	/// <summary>
	/// 使除被触摸地对象，其他对象上地BoxCollider enable
	/// </summary>
	private void EnableOtherGameObjectsCollider(){
		
		// FindObjectsOfType returns only active objects, so inactive MobileTouch objects keep
		// their collider state.
		foreach (GameObject gameObject in GameObject.FindObjectsOfType<GameObject>())
		{
			
			if(gameObject.GetComponent<MobileTouch>()!=null && gameObject != selectedGameObject){
				
				gameObject.GetComponent<BoxCollider>().enabled = true;
			}//if end
		}//foreach end
		
	}//EnableOtherGameObjectsCollider end

	public ArrayList gameObjects(){

		ArrayList arrayList = new ArrayList ();

		foreach (GameObject gameObject in GameObject.FindObjectsOfType<GameObject> ()) {
			
			// Objects tagged ARMesh are left out of this list, which Start uses for placement.
			if(gameObject.GetComponent<MobileTouch>()!=null && gameObject.tag != "ARMesh"){
				
				arrayList.Add (gameObject);
			}//if end
		}//foreach end


		return arrayList;
	}

	/// <summary>
	/// 屏幕坐标换算成世界坐标
	/// </summary>
	public static Vector3 GetWorldPos(Vector2 screenPos){
		
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		// This distance along the camera ray reaches the plane z = 0, so the returned point always
		// has z equal to zero.
		float enter = -(ray.origin.z / ray.direction.z); //共线
		return ray.GetPoint(enter);
		
	}//GetWorldPos end

	public void Rotation(){
		// Each call adds another 90 degrees about x to the current rotation.
		transform.Rotate (new Vector3(90, 0, 0));

	}

	private void RotationHorizontalWithOffsetY(float y){
		
		this.transform.Rotate (new Vector3 (0, y, 0));
	}

	public void Centralize(float posX){

		// Sets y and z to zero, replacing the whole position, not just x.
		transform.position = new Vector3 (posX, 0, 0);
		Debug.Log ("Centralize:posX=" + posX);
		Debug.Log ("Camera:posX=" + GameObject.FindGameObjectWithTag ("ARCamera").transform.position.x
			+ ";camX=" + Camera.main.transform.position.x + Camera.main.transform.position.y + Camera.main.transform.position.z);
	}

	private void  TakePhoto(){
		// Builds an Android send intent for a JPEG file stream and starts it from Unity's current
		// activity; the calls work only on an Android player.
		AndroidJavaClass intentClass = new AndroidJavaClass ("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject ("android.content.Intent");
		intentObject.Call<AndroidJavaObject> ("setAction",intentClass.GetStatic<string>("ACTION_SEND"));

		AndroidJavaClass uriClass = new AndroidJavaClass ("android.net.Uri");
		AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse","file:///storage/emulated/0/Download/expl.jpg");
		intentObject.Call<AndroidJavaObject>("putExtra",intentClass.GetStatic<string>("EXTRA_STREAM"),uriObject);
		intentObject.Call<AndroidJavaObject>("setType","image/jpeg");//mp3--->audio/mp3jpg--->image/jpegjpeg--->image/jpeg
		//获取当前Activity
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		//启动分享的Activity
		jo.Call ("startActivity", intentObject);

	}

	void OnGUI() {

	}//OnGUI end
	
}
