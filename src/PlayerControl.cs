/*
 * Moves a touch-controlled 2D player and runs the item and room-puzzle logic around it. Each
 * frame, Update matches up to ten touches to entries in the marker/status arrays by finger id,
 * hit-tests them through secondCamera against the on-screen buttons, and then walks, jumps, pushes
 * or starts a stair climb. The collision and trigger callbacks keep the per-frame context:
 * currentRoom, pushablething, stair and facedObject, which the action and slot buttons act on.
 * objectStatus and the four-entry objectSlot inventory are kept in step only through setStatus.
 * While IsGoingUp or IsGoingDown is set, Update sets the velocity itself instead of reading
 * touches, until a stair trigger clears the flag.
 */
using UnityEngine;
public class PlayerControl : MonoBehaviour {
	/// <summary>
	/// Its localScale.x sign is flipped to face left or right, and its Animator drives every
	/// animation flag set here.
	/// </summary>
	public Transform playerSprite;
	public float jumpStrength;
	public float speed;
	/// <summary>
	/// Horizontal walking limits: a left step happens only while x &gt; maxLeft, and a right step
	/// only while x &lt; maxRight.
	/// </summary>
	public float maxLeft, maxRight;
	/// <summary>
	/// Horizontal speed while climbing; descending uses a quarter of it on both axes.
	/// </summary>
	public float goingUpStrength;
	/// <summary>
	/// Force added on each walking frame while touching a Pushable-tagged object and grounded.
	/// </summary>
	public float pushStrength;
	public GameObject messageBox;
	public Transform bathroom;
	public Transform bedroom;
	public Transform secretroom;
	/// <summary>
	/// Indexed by item index, so each item that can be picked needs an entry at its own index.
	/// </summary>
	public Sprite[] slotlist;
	/// <summary>
	/// Indexed by inventory slot position 0 to 3, matching objectSlot.
	/// </summary>
	public SpriteRenderer[] slotcontainer;
	public Transform buttonLeft;
	public Transform buttonRight;
	public Transform buttonAction;
	public Transform buttonSlot1;
	public Transform buttonSlot2;
	public Transform buttonSlot3;
	public Transform buttonSlot4;
	public Transform pauseScreen;
	/// <summary>
	/// Turns touch screen positions into world points for the OverlapPoint tests on the button
	/// colliders.
	/// </summary>
	public Camera secondCamera;
	public SpriteRenderer misijaket;
	public SpriteRenderer misibebek;
	public SpriteRenderer misimawar;
	public ConversationHandler conversationHandler;
	public Transform buttonPause;
	/// <summary>
	/// While this is active, Update skips all touch handling.
	/// </summary>
	public Transform Locker;
	private bool _isfaceleft;
	private float oriZPos;
	private bool _isgrounded;
	private bool _isgoingup;
	private bool _isgoingdown;
	private bool _isbuttonupactive;
	private bool _isbuttondownactive;
	private bool _isjumpallowed;
	private bool _iswalking;
	private bool _isbebekcompleted;
	private bool _isjaketcompleted;
	private bool _ismawarcompleted;
	/// <summary>
	/// The first Locker action shows a message and sets this; later actions open the Locker panel.
	/// </summary>
	private bool sudahlocker = false;
	/// <summary>
	/// Parent of the last StairSteper or StairStoper entered; DoGoingUp, DoGoingDown and the
	/// IsButton setters act on it.
	/// </summary>
	private Transform stair;
	/// <summary>
	/// Last Ground-tagged object touched or entered; its collider is toggled between solid and
	/// trigger during stair travel.
	/// </summary>
	private Transform currentRoom;
	private Transform pushablething;
	private Transform sofa;
	private Transform sofaatas;
	private Transform cupboard;
	/// <summary>
	/// The single object the action and slot buttons act on; the last qualifying trigger entered
	/// replaces any earlier one.
	/// </summary>
	private Transform facedObject;
	private Animator animator;
	private bool[] messageStatus;
	private ObjectStatus[] objectStatus;
	/// <summary>
	/// Four inventory entries holding an item index, or -1 when empty.
	/// </summary>
	private int[] objectSlot;
	private Vector3 worldPos;
	/// <summary>
	/// Item indices into objectStatus and slotlist; all nineteen are distinct and below the array
	/// size of 25.
	/// </summary>
	private static readonly int Pintu1 = 1;
	private static readonly int Kunci1 = 0;
	private static readonly int Pintu2 = 3;
	private static readonly int Kunci2 = 2;
	private static readonly int Pintu3 = 6;
	private static readonly int Kunci3 = 5;
	private static readonly int Bebek = 7;
	private static readonly int Pintu4 = 9;
	private static readonly int Kunci4 = 8;
	private static readonly int Kucing = 10;
	private static readonly int Ikan = 4;
	private static readonly int KunciLemari = 13;
	private static readonly int Jaket = 12;
	private static readonly int Gunting = 11;
	private static readonly int PintuKeluar = 18;
	private static readonly int KunciEmas = 14;
	private static readonly int Kunci5 = 15;
	private static readonly int Pintu5 = 16;
	private static readonly int Kardus = 17;
	/// <summary>
	/// marker[i] holds a tracked finger id, or -1; status[i] is the matching TouchStatus, and the
	/// two arrays are always reset together.
	/// </summary>
	private int[] marker;
	private TouchStatus[] status;
	private int totalmarker;
	private Vector3 pos;
	/// <summary>
	/// Finger id that last pressed the action button; pushing ends when that finger lifts.
	/// </summary>
	private int markerspace;
	/// <summary>
	/// Set by any walking touch during one Update pass; if none walks, IsWalking is cleared at the
	/// end of the pass.
	/// </summary>
	private bool iswalking;
	/// <summary>
	/// Fixed teleport targets used in pairs: each room entry position has a matching exit position.
	/// </summary>
	private Vector3 posisiPintuDapurKamarMandi = new Vector3(14.60003f, 105.115f , 0);
	private Vector3 posisiKamarMandiDapur = new Vector3(-4.050008f, 7.134999f, 0);
	private Vector3 posisiBacaKamarTidur = new Vector3(3.287546f, 155.115f, 0);
	private Vector3 posisiKamarTidurBaca = new Vector3(6.418943f, 14.285f, 0);
	private Vector3 posisiGudangSecret = new Vector3(8.180013f, 205.115f, 0);
	private Vector3 posisiSecretGudang = new Vector3(10.57238f, 21.435f, 0);
	/// <summary>
	/// Setting true whitens the mission icon; setting false later leaves the icon colour unchanged.
	/// </summary>
	public bool IsJaketCompleted {
		get{
			return _isjaketcompleted;
		}
		set{
			_isjaketcompleted = value;
			if(_isjaketcompleted){
				misijaket.color = Color.white;
			}
		}
	}
	public bool IsBebekCompleted {
		get{
			return _isbebekcompleted;
		}
		set{
			_isbebekcompleted = value;
			if(_isbebekcompleted){
				misibebek.color = Color.white;
			}
		}
	}
	public bool IsMawarCompleted {
		get{
			return _ismawarcompleted;
		}
		set{
			_ismawarcompleted = value;
			if(_ismawarcompleted){
				misimawar.color = Color.white;
			}
		}
	}
	/// <summary>
	/// Acts only on a change, so the assignment made every frame does not restart the footstep
	/// audio each frame.
	/// </summary>
	public bool IsWalking {
		get{
			return _iswalking;
		}
		set{
			if(_iswalking != value){
				_iswalking = value;
				animator.SetBool("iswalking",_iswalking);
				if(_iswalking){
					audio.Play();
				}
				else{
					audio.Stop();
				}
			}
		}
	}
	public bool IsJumpAllowed {
		get{
			return _isjumpallowed;
		}
		set{
			_isjumpallowed = value;
			if(_isjumpallowed){
				animator.SetBool("isjumping",false);
			}
		}
	}
	/// <summary>
	/// Needs stair to be set first, or only the flag changes; turning it on makes the stair
	/// collider a trigger, and turning it off leaves isTrigger alone.
	/// </summary>
	public bool IsButtonDownActive {
		get{
			return _isbuttondownactive;
		}
		set{
			_isbuttondownactive = value;
			if(stair != null){
				stair.GetComponent<Stairs>().buttonDown.gameObject.SetActive(_isbuttondownactive);
				if(_isbuttondownactive){
					stair.GetComponent<Collider2D>().isTrigger = true;
				}
			}
		}
	}
	public bool IsButtonUpActive {
		get{
			return _isbuttonupactive;
		}
		set{
			_isbuttonupactive = value;
			if(stair != null){
				stair.GetComponent<Stairs>().buttonUp.gameObject.SetActive(_isbuttonupactive);
				if(_isbuttonupactive){
					stair.GetComponent<Collider2D>().isTrigger = true;
				}
			}
		}
	}
	public bool IsGoingDown {
		get{
			return _isgoingdown;
		}
		set{
			_isgoingdown = value;
		}
	}
	public bool IsGoingUp {
		get{
			return _isgoingup;
		}
		set{
			_isgoingup = value;
		}
	}
	/// <summary>
	/// Clears the jumping animation on landing; OnButtonActionDown sets it false when it starts a
	/// jump.
	/// </summary>
	public bool IsGrounded {
		get{
			return _isgrounded;
		}
		set{
			_isgrounded = value;
			if(_isgrounded){
				animator.SetBool("isjumping",false);
			}
		}
	}
	/// <summary>
	/// Flips the sprite only when the value changes, so the unflipped scale is treated as facing
	/// right; Start's false assignment therefore changes nothing.
	/// </summary>
	public bool IsFaceLeft {
		get{
			return _isfaceleft;
		}
		set{
			if(_isfaceleft != value){
				Vector3 scale = playerSprite.transform.localScale;
				scale.x = scale.x * -1;
				playerSprite.transform.localScale = scale;
				_isfaceleft = value;
			}
		}
	}
	/// <summary>
	/// No bounds check; callers pass only the item index constants above.
	/// </summary>
	private ObjectStatus getObjectStatus(int objectIndex){
		return objectStatus[objectIndex];
	}
	/// <summary>
	/// The only path that changes item state together with the inventory: Picked plays the pick
	/// animation and fills the first free slot, and Used clears the slot holding that item. For
	/// example, setStatus(Kunci1, Picked) with all slots empty sets objectSlot[0] to 0 and shows
	/// slotlist[0].
	/// </summary>
	private void setStatus(int objectIndex, ObjectStatus status){
		objectStatus[objectIndex] = status;
		if(status == ObjectStatus.Picked){
			animator.SetTrigger("pick");
			addToObjectSlot(objectIndex);
		}
		else if(status == ObjectStatus.Used){
			removeFromObjectSlot(objectIndex);
		}
	}
	private void resetMarker(){
		for(int i=0;i<totalmarker;i++){
			status[i] = TouchStatus.Empty;
			marker[i] = -1;
		}
	}
	// Use this for initialization
	void Start () {
		// Allocations come first because resetMarker loops over the arrays; the animator must be
		// set before IsGrounded and IsJumpAllowed, whose setters use it.
		totalmarker = 10;
		marker = new int[totalmarker];
		status = new TouchStatus[totalmarker];
		resetMarker();
		animator = playerSprite.GetComponent<Animator>();
		messageStatus = new bool[25];
		objectStatus = new ObjectStatus[25];
		objectSlot = new int[4];

		for(int i=0;i < objectSlot.Length;i++){
			objectSlot[i] = -1;
		}
		IsFaceLeft = false;
		oriZPos = this.transform.position.z;
		IsGrounded = true;
		IsJumpAllowed = true;
		IsGoingUp = false;
		IsBebekCompleted = false;
		// Buttons stay hidden until Update's re-enable check passes.
		disableUI(true);
	}
	private void disableUI(bool isdisable){
		buttonAction.gameObject.SetActive(!isdisable);
		buttonLeft.gameObject.SetActive(!isdisable);
		buttonRight.gameObject.SetActive(!isdisable);
		buttonPause.gameObject.SetActive(!isdisable);
		buttonSlot1.gameObject.SetActive(!isdisable);
		buttonSlot2.gameObject.SetActive(!isdisable);
		buttonSlot3.gameObject.SetActive(!isdisable);
		buttonSlot4.gameObject.SetActive(!isdisable);
	}
	/// <summary>
	/// With all four slots full, nothing is stored, even though the item's status is already
	/// Picked.
	/// </summary>
	private void addToObjectSlot(int index){
		for(int i=0;i < objectSlot.Length;i++){
			if(objectSlot[i] == -1){
				objectSlot[i] = index;
				slotcontainer[i].sprite = slotlist[index];
				break;
			}
		}
	}
	/// <summary>
	/// Clears only the first slot holding this index; an index not in any slot leaves everything
	/// unchanged.
	/// </summary>
	private void removeFromObjectSlot(int index){
		for(int i=0;i < objectSlot.Length;i++){
			if(objectSlot[i] == index){
				objectSlot[i] = -1;
				slotcontainer[i].sprite = null;
				break;
			}
			
		}
	}
	
	void OnCollisionEnter2D(Collision2D collision){
		if(collision.transform.tag.Equals("Ground")){
			IsGrounded = true;
			currentRoom = collision.transform;
		}
		if(collision.transform.tag.Equals("Pushable")){
			pushablething = collision.transform;
		}
		if(collision.transform.name.Equals("Sofa")){
			sofa = collision.transform;
			// Below y 0.9, or below y 206 while secretroom is shown, the sofa becomes a trigger so
			// the player passes through it; above that it turns solid and the player counts as
			// grounded on top of it.
			if(transform.position.y < 0.9f || (secretroom.gameObject.activeSelf && transform.position.y < 206)){
				sofa.GetComponent<Collider2D>().isTrigger = true;
			}
			else{
				sofa.GetComponent<Collider2D>().isTrigger = false;
				IsGrounded = true;
			}
		}
		if(collision.transform.name.Equals("Cupboard")){
			cupboard = collision.transform;
			// Same pass-through rule for the cupboard, with a 2.1 threshold; leaving the collision
			// turns it back into a trigger.
			if(transform.position.y < 2.1f){
				cupboard.GetComponent<Collider2D>().isTrigger = true;
			}
			else{
				cupboard.GetComponent<Collider2D>().isTrigger = false;
			}
		}
		else if(collision.transform.name.Equals("Pintu1")){
		}
		else if(collision.transform.name.Equals("SofaAtas")){
			if(this.transform.position.y < 1.75f){
				sofaatas.GetComponent<Collider2D>().isTrigger = true;
			}
			else{
				sofaatas.GetComponent<Collider2D>().isTrigger = false;
			}
		}
		else if(collision.transform.name.Equals("PushArea")){
			// Pushing the box makes its parent solid and non-kinematic, so touching the push area
			// resets it to trigger and kinematic until the action button is held.
			collision.transform.transform.parent.collider2D.isTrigger = true;
			collision.transform.transform.parent.rigidbody2D.isKinematic = true;
		}
		// Any collision permits jumping and any collision exit forbids it, whatever the other
		// object is.
		IsJumpAllowed = true;
	}
	void OnCollisionExit2D(Collision2D collision){
		if(collision.transform.tag.Equals("Pushable")){
			pushablething = null;
		}
		if(collision.transform.name.Equals("Cupboard")){
			cupboard.GetComponent<Collider2D>().isTrigger = true;
		}
		IsJumpAllowed = false;
	}
	void OnTriggerEnter2D(Collider2D collision){
		if(collision.transform.name.Equals("StairSteper")){
			// Stair buttons appear only when the player is on the ground or allowed to jump, so a
			// mid-air pass does not set stair.
			if(IsGrounded || IsJumpAllowed){
				stair = collision.transform.parent;
				IsButtonUpActive = true;
				// Reaching the bottom step ends a descent and stops the player's drift.
				if(currentRoom != null && IsGoingDown){
					IsGoingDown = false;
					rigidbody2D.velocity = new Vector2(0,0);
				}
			}
		}
		else if(collision.transform.name.Equals("StairStoper")){
			if(IsGrounded || IsJumpAllowed){
				stair = collision.transform.parent;
				IsButtonDownActive = true;
				// Reaching the top stopper ends a climb, makes the recorded floor solid again to
				// stand on, and may show a floor-specific message. currentRoom is dereferenced
				// without a null check here.
				rigidbody2D.velocity = new Vector2(0,0);
				if(IsGoingUp){
					IsGoingUp = false;
					currentRoom.GetComponent<Collider2D>().isTrigger = false;
					if(currentRoom.name.Equals("Floor2")){
						conversationHandler.showMessage(23);
					}
					else if(currentRoom.name.Equals("Floor3")){
						if(!IsJaketCompleted){
							conversationHandler.showMessage(42);
						}
					}
					else if(currentRoom.name.Equals("Floor4")){
						if(getObjectStatus(KunciEmas) == ObjectStatus.NotPicked){
							conversationHandler.showMessage(68);
						}
					}
				}
			}
		}
		// Ground-tagged triggers also update currentRoom, so a floor passed through as a trigger
		// during stair travel is still recorded.
		if(collision.transform.tag.Equals("Ground")){
			currentRoom = collision.transform;
		}
		if(collision.transform.name.Equals("Sofa")){
			// Entering the sofa from above the same heights as in OnCollisionEnter2D makes it a
			// standable surface.
			if((!secretroom.gameObject.activeSelf && transform.position.y > 0.85f) || (secretroom.gameObject.activeSelf && transform.position.y > 206)){
				sofa.GetComponent<Collider2D>().isTrigger = false;
				IsGrounded = true;
				IsJumpAllowed = true;
			}
		}
		if(collision.transform.name.Equals("SofaAtas")){
			sofaatas = collision.transform;
			if(transform.position.y > 1.75f){
				sofaatas.GetComponent<Collider2D>().isTrigger = false;
				IsGrounded = true;
				IsJumpAllowed = true;
			}
		}
		if(collision.transform.name.Equals("Cupboard")){
			cupboard = collision.transform;
			// The trigger path uses a higher threshold, 3.9, than the collision path, 2.1; below
			// it the cupboard stays passable.
			if(transform.position.y > 3.9f){
				cupboard.GetComponent<Collider2D>().isTrigger = false;
				IsJumpAllowed = true;
			}
			else{
				cupboard.GetComponent<Collider2D>().isTrigger = true;
			}
		}
		// Choose facedObject. Door-like targets need the player grounded or allowed to jump;
		// KunciLemari qualifies only after Ikan is Used, PushArea only while Kardus is NotPicked,
		// and PintuSecret only once Kardus is Used.
		if(collision.transform.name.Equals("Kunci1")){
			facedObject = collision.transform;
		}
		else if(collision.transform.name.Equals("Pintu1")){
			facedObject = collision.transform;
		}
		else if(collision.transform.name.Equals("tv")){
			facedObject = collision.transform;
		}
		else if(collision.transform.name.Equals("lemaridibuka")){
			facedObject = collision.transform;
		}
		else if(collision.transform.name.Equals("Saklar")){
			facedObject = collision.transform;
		}
		else if(collision.transform.name.Equals("LemariKunci")){
			facedObject = collision.transform;
		}
		else if(collision.transform.name.Equals("lemaridibuka2")){
			facedObject = collision.transform;
		}
		else if(collision.transform.name.Equals("Pintu2") && (IsGrounded || IsJumpAllowed)){
			facedObject = collision.transform;
		}
		else if(collision.transform.name.Equals("Kulkas") && (IsGrounded || IsJumpAllowed)){
			facedObject = collision.transform;
		}
		else if(collision.transform.name.Equals("LemariDapur")){
			facedObject = collision.transform;
		}
		else if(collision.transform.name.Equals("Kunci3")){
			facedObject = collision.transform;
		}
		else if(collision.transform.name.Equals("Pintu3") && (IsGrounded || IsJumpAllowed)){
			facedObject = collision.transform;
		}
		else if(collision.transform.name.Equals("PintuKamarMandi")){
			facedObject = collision.transform;
		}
		else if(collision.transform.name.Equals("Curtain")){
			facedObject = collision.transform;
		}
		else if(collision.transform.name.Equals("Kunci4")){
			facedObject = collision.transform;
		}
		else if(collision.transform.name.Equals("Pintu4") && (IsGrounded || IsJumpAllowed)){
			facedObject = collision.transform;
		}
		else if(collision.transform.name.Equals("PintuKamar") && (IsGrounded || IsJumpAllowed)){
			facedObject = collision.transform;
		}
		else if(collision.transform.name.Equals("Cat")){
			facedObject = collision.transform;
			// Approaching the cat shows a prompt until the cat's item state has moved past
			// NotPicked.
			if(getObjectStatus(Kucing) == ObjectStatus.NotPicked){
				conversationHandler.showMessage(55);
			}
		}
		else if(collision.transform.name.Equals("KunciLemari")){
			if(getObjectStatus(Ikan) == ObjectStatus.Used){
				facedObject = collision.transform;
			}
		}
		else if(collision.transform.name.Equals("LemariJaket")){
			facedObject = collision.transform;
		}
		else if(collision.transform.name.Equals("PushArea")){
			if(getObjectStatus(Kardus) == ObjectStatus.NotPicked){
				facedObject = collision.transform;
			}
		}
		else if(collision.transform.name.Equals("PintuSecret") && (IsGrounded || IsJumpAllowed)){
			if(getObjectStatus(Kardus) == ObjectStatus.Used){
				facedObject = collision.transform;
			}
		}
		else if(collision.transform.name.Equals("PintuSecret2") && (IsGrounded || IsJumpAllowed)){
			facedObject = collision.transform;
		}
		else if(collision.transform.name.Equals("KunciEmas")){
			facedObject = collision.transform;
		}
		else if(collision.transform.name.Equals("Kunci5")){
			facedObject = collision.transform;
		}
		else if(collision.transform.name.Equals("Pintu5") && (IsGrounded || IsJumpAllowed)){
			facedObject = collision.transform;
		}
		else if(collision.transform.name.Equals("PintuKeluar")){
			facedObject = collision.transform;
		}
		else if(collision.transform.name.Equals("Locker")){
			facedObject = collision.transform;
		}
		else if(collision.transform.name.Equals("Gunting")){
			facedObject = collision.transform;
		}
		else if(collision.transform.tag.Equals("Bunga")){
			facedObject = collision.transform;
		}
		else if(collision.transform.name.Equals("PintuKerja")){
			facedObject = collision.transform;
		}
	}
	void OnTriggerExit2D(Collider2D collision){
		if(collision.transform.name.Equals("StairSteper")){
			IsButtonUpActive = false;
		}
		else if(collision.transform.name.Equals("StairStoper")){
			IsButtonDownActive = false;
		}
		else if(collision.transform.name.Equals("PushArea")){
			collision.transform.transform.parent.collider2D.isTrigger = true;
			collision.transform.transform.parent.rigidbody2D.isKinematic = true;
		}
		// Compares to facedObject so that leaving an older trigger does not drop a newer target.
		if(collision.transform.Equals(facedObject)){
			facedObject = null;
		}
	}
	/// <summary>
	/// Faces away from the stair's isOnLeft side, the opposite of DoGoingUp, and makes currentRoom
	/// a trigger so the player can drop through the floor. It needs both stair and currentRoom to
	/// be non-null.
	/// </summary>
	private void DoGoingDown(){
		if(stair.GetComponent<Stairs>().isOnLeft){
			IsFaceLeft = false;
		}
		else{
			IsFaceLeft = true;
		}
		IsGoingDown = true;
		rigidbody2D.AddForce(Vector2.zero);
		IsButtonDownActive = false;
		stair.GetComponent<Collider2D>().isTrigger = false;
		currentRoom.GetComponent<Collider2D>().isTrigger = true;
	}
	private void DoGoingUp(){
		if(stair.GetComponent<Stairs>().isOnLeft){
			IsFaceLeft = true;
		}
		else{
			IsFaceLeft = false;
		}
		IsGoingUp = true;
		rigidbody2D.AddForce(Vector2.zero);
		stair.GetComponent<Collider2D>().isTrigger = false;
		IsButtonUpActive = false;
		stair.GetComponent<Collider2D>().isTrigger = false;
	}
	/// <summary>
	/// Puts z back to the value saved in Start whenever it differs.
	/// </summary>
	private void normalizeZ(){
		if(transform.position.z != oriZPos){
			pos = this.transform.position;
			pos.z = oriZPos;
			this.transform.position = pos;
		}
	}
	/// <summary>
	/// Uses the item in inventory slot slotIndex on facedObject. Each branch needs the item to be
	/// Picked and sitting in exactly that slot. Example: facing Pintu1 with Kunci1 (index 0) stored
	/// in objectSlot[2], tapping buttonSlot3 calls checkingSlot(2), the branch matches, both Kunci1
	/// and Pintu1 become Used and slot 2 is cleared.
	/// </summary>
	private void checkingSlot(int slotIndex){
		if(facedObject != null){
			if(facedObject.name.Equals("Pintu1")&& objectStatus[Kunci1] == ObjectStatus.Picked && objectSlot[slotIndex] == Kunci1){
				setStatus(Kunci1,ObjectStatus.Used);
				setStatus(Pintu1,ObjectStatus.Used);
				// The door's colliders are disabled so it no longer blocks or retargets, and its
				// object is toggled off and on after enabling its Animation.
				Collider2D[] colliders = facedObject.GetComponents<Collider2D>();
				foreach(Collider2D collider in colliders){
					collider.enabled = false;
				}
				facedObject.GetComponent<Animation>().enabled = true;
				facedObject.gameObject.SetActive(false);
				facedObject.gameObject.SetActive(true);
				conversationHandler.showMessage(19);
				secondCamera.transform.FindChild("Kanan").gameObject.SetActive(false);
			}
			else if(facedObject.name.Equals("Pintu2") && objectStatus[Kunci2] == ObjectStatus.Picked && objectSlot[slotIndex] == Kunci2){
				setStatus(Kunci2,ObjectStatus.Used);
				setStatus(Pintu2,ObjectStatus.Used);
				Collider2D[] colliders = facedObject.GetComponents<Collider2D>();
				foreach(Collider2D collider in colliders){
					collider.enabled = false;
				}
				facedObject.GetComponent<Animation>().enabled = true;
				facedObject.gameObject.SetActive(false);
				facedObject.gameObject.SetActive(true);
				conversationHandler.showMessage(109);
			}
			else if(facedObject.name.Equals("Pintu3")&& objectStatus[Kunci3] == ObjectStatus.Picked && objectSlot[slotIndex] == Kunci3){
				setStatus(Kunci3,ObjectStatus.Used);
				setStatus(Pintu3,ObjectStatus.Used);
				// Unlocking also takes the player straight into the bathroom; later visits go
				// through OnButtonActionDown's Pintu3 branch.
				bathroom.gameObject.SetActive(true);
				this.transform.position = posisiPintuDapurKamarMandi;
				conversationHandler.showMessage(35);
			}
			else if(facedObject.tag.Equals("Bunga")&& objectStatus[Gunting] == ObjectStatus.Picked && objectSlot[slotIndex] == Gunting){
				setStatus(Gunting,ObjectStatus.Used);
				IsMawarCompleted = true;
				animator.SetTrigger("pick");
				conversationHandler.showMessage(118);
			}
			else if(facedObject.name.Equals("PintuKeluar")&& objectStatus[KunciEmas] == ObjectStatus.Picked && objectSlot[slotIndex] == KunciEmas){
				// The three missions are checked in order (jaket, bebek, mawar), and the first
				// unfinished one shows its message while KunciEmas stays Picked. Once all are
				// done, the player is moved away, made kinematic and the UI is hidden; Update's
				// re-enable check then stays off because KunciEmas is Used.
				if(!IsJaketCompleted){
					conversationHandler.showMessage(84);
				}
				else if(!IsBebekCompleted){
					conversationHandler.showMessage(87);
				}
				else if(!IsMawarCompleted){
					conversationHandler.showMessage(90);
				}
				else{
					setStatus(KunciEmas,ObjectStatus.Used);
					setStatus(PintuKeluar,ObjectStatus.Used);
					this.transform.position = new Vector3(50,500);
					rigidbody2D.isKinematic = true;
					conversationHandler.showMessage(93);
					disableUI(true);
				}

			}
			else if(facedObject.name.Equals("Pintu4")&& objectStatus[Kunci4] == ObjectStatus.Picked && objectSlot[slotIndex] == Kunci4){
				setStatus(Kunci4,ObjectStatus.Used);
				setStatus(Pintu4,ObjectStatus.Used);
				bedroom.gameObject.SetActive(true);
				this.transform.position = posisiBacaKamarTidur;
				conversationHandler.showMessage(51);
			}
			else if(facedObject.name.Equals("Cat")&& objectStatus[Ikan] == ObjectStatus.Picked && objectSlot[slotIndex] == Ikan){
				// Marking Kucing Used is what lets KunciLemari be targeted and picked later.
				setStatus(Ikan,ObjectStatus.Used);
				setStatus(Kucing,ObjectStatus.Used);
				facedObject.GetComponent<Animator>().SetTrigger("walk");
			}
			else if(facedObject.name.Equals("LemariJaket")&& objectStatus[KunciLemari] == ObjectStatus.Picked && objectSlot[slotIndex] == KunciLemari){
				// Only opens the wardrobe; the jacket itself is taken with the action button in
				// OnButtonActionDown.
				setStatus(KunciLemari,ObjectStatus.Used);
				facedObject.GetComponent<Animator>().SetTrigger("buka");
			}
			else if(facedObject.name.Equals("Pintu5")&& objectStatus[Kunci5] == ObjectStatus.Picked && objectSlot[slotIndex] == Kunci5){
				setStatus(Kunci5,ObjectStatus.Used);
				setStatus(Pintu5,ObjectStatus.Used);
				Collider2D[] colliders = facedObject.GetComponents<Collider2D>();
				foreach(Collider2D collider in colliders){
					collider.enabled = false;
				}
				facedObject.GetComponent<Animation>().enabled = true;
				facedObject.gameObject.SetActive(false);
				facedObject.gameObject.SetActive(true);
			}
		}
	}	private void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)){
			if(pauseScreen.gameObject.activeSelf){
				pauseScreen.gameObject.SetActive(false);
			}
			else{
				pauseScreen.gameObject.SetActive(true);
			}
		}
		// Touch input runs only when no climb is in progress, and no pause screen, first
		// conversation or Locker panel is showing.
		if(!IsGoingUp && !IsGoingDown && !pauseScreen.gameObject.activeSelf && !conversationHandler.IsFirstConversation && !Locker.gameObject.activeSelf){
			// buttonAction being hidden signals that the UI was disabled; it is shown again and
			// stale markers are cleared, except after the exit door's KunciEmas is Used.
			if(buttonAction.gameObject.activeSelf == false && getObjectStatus(KunciEmas) != ObjectStatus.Used){
				disableUI(false);
				resetMarker();
			}
			Touch[] touches = Input.touches;
			int touchcount = Input.touchCount;
			bool found = false;
			// First pass: free each marker whose finger has gone. If that finger was the one
			// holding action during a push, pushing stops and the box goes back to trigger and
			// kinematic.
			for(int i=0;i<totalmarker;i++){
				found = false;
				for(int j=0;j<touchcount;j++){
					if(marker[i] == touches[j].fingerId){
						found = true;
					}
				}
				if(!found && status[i] != TouchStatus.Empty){
					if(marker[i] == markerspace && animator.GetBool("ispushing")){
						animator.SetBool("ispushing",false);
						if(facedObject != null && facedObject.name.Equals("PushArea")){
							facedObject.transform.parent.rigidbody2D.isKinematic = true;
							facedObject.transform.parent.collider2D.isTrigger = true;
						}
					}
					marker[i] = -1;
					status[i] = TouchStatus.Empty;
				}
			}
			iswalking = false;
			// Second pass: a finger already in marker is a hold (action held pushes, left or right
			// walks); a new finger takes the first empty marker as a tap.
			for(int i=0;i<touchcount;i++){
				found = true;
				for(int j=0;j<totalmarker;j++){
					if(marker[j] == touches[i].fingerId){
						found = false;
						status[j] = TouchStatus.TouchHold;
						worldPos = secondCamera.ScreenToWorldPoint(touches[i].position);
						if(buttonAction.collider2D.OverlapPoint(worldPos)){
							markerspace = marker[j];
							if(facedObject != null && facedObject.name.Equals("PushArea")){
								animator.SetBool("ispushing",true);
								facedObject.transform.parent.collider2D.isTrigger = false;
								facedObject.transform.parent.rigidbody2D.isKinematic = false;
								// Pushing the box beyond x 6.4 or below x -1.4 marks Kardus Used.
								// For example, x = 6.5 ends PushArea targeting and lets
								// PintuSecret be targeted.
								if(facedObject.transform.position.x > 6.4f || facedObject.transform.position.x < -1.4f){
									setStatus(Kardus,ObjectStatus.Used);
								}
							}
						}
						if(buttonLeft.collider2D.OverlapPoint(worldPos)){
							if(!IsFaceLeft){
								IsFaceLeft = true;
							}
							// Steps by speed units per frame, so the walking pace depends on the
							// frame rate.
							if(this.transform.position.x > maxLeft){
								iswalking = true;
								this.transform.Translate(-speed,0,0);
								IsWalking = true;
								if(pushablething != null && IsGrounded){
									rigidbody2D.AddForce(new Vector2(-pushStrength,0));
								}
								normalizeZ();
							}
						}
						else if(buttonRight.collider2D.OverlapPoint(worldPos)){
							if(IsFaceLeft){
								IsFaceLeft = false;
							}
							if(this.transform.position.x < maxRight){
								iswalking = true;
								this.transform.Translate(speed,0,0);
								IsWalking = true;
								if(pushablething != null && IsGrounded){
									rigidbody2D.AddForce(new Vector2(pushStrength,0));
								}
								normalizeZ();
							}
						}
						
					}
				}
				// With all ten markers in use, the new finger is ignored for this frame and tried
				// again on the next.
				if(found){
					for(int j=0;j<totalmarker;j++){
						if(status[j] == TouchStatus.Empty){
							status[j] = TouchStatus.TouchDown;
							marker[j] = touches[i].fingerId;
							worldPos = secondCamera.ScreenToWorldPoint(touches[i].position);
							if(buttonPause.collider2D.OverlapPoint(worldPos)){
								pauseScreen.gameObject.SetActive(true);
							}
							else if(buttonSlot1.collider2D.OverlapPoint(worldPos)){
								checkingSlot(0);
							}
							else if(buttonSlot2.collider2D.OverlapPoint(worldPos)){
								checkingSlot(1);
							}
							else if(buttonSlot3.collider2D.OverlapPoint(worldPos)){
								checkingSlot(2);
							}
							else if(buttonSlot4.collider2D.OverlapPoint(worldPos)){
								checkingSlot(3);
							}
							// Checked separately from the pause and slot tests, so one tap can
							// trigger both a slot and the action.
							if(buttonAction.collider2D.OverlapPoint(worldPos)){
								markerspace = marker[j];
								OnButtonActionDown();
							}
							break;
						}
					}
				}
			}
			if(!iswalking){
				IsWalking = false;
			}
		}
		else if(IsGoingUp){
			// Climbing moves the player horizontally at goingUpStrength in the facing direction.
			if(IsFaceLeft){
				rigidbody2D.velocity = new Vector2(-goingUpStrength,0);
			}
			else{
				rigidbody2D.velocity = new Vector2(goingUpStrength,0);
			}
			IsWalking = true;
		}
		else if(IsGoingDown){
			// Descending moves the player at a quarter of goingUpStrength on both axes; for
			// example, 8 gives (±2, -2).
			if(IsFaceLeft){
				rigidbody2D.velocity = new Vector2(-(goingUpStrength/4),-(goingUpStrength/4));
			}
			else{
				rigidbody2D.velocity = new Vector2(goingUpStrength/4,-(goingUpStrength/4));
			}
			IsWalking = true;
		}
	}
	
	/// <summary>
	/// Order of priority: climb up, climb down, interact with facedObject, otherwise jump. A faced
	/// object with no branch here, such as Cat, PushArea or Bunga, takes the press without a jump.
	/// </summary>
	private void OnButtonActionDown(){
		if(IsButtonUpActive){
			DoGoingUp();
		}
		else if(IsButtonDownActive){
			DoGoingDown();
		}
		else{
			if(facedObject != null){
				if(IsGrounded || IsJumpAllowed){
					if(facedObject.name.Equals("Kunci1")){
						setStatus(Kunci1,ObjectStatus.Picked);
						Destroy(facedObject.gameObject );
						conversationHandler.showMessage(17);
						// Holding Kunci1 shows the camera child Kanan; using the key on Pintu1
						// hides it again.
						secondCamera.transform.FindChild("Kanan").gameObject.SetActive(true);
					}
					else if(facedObject.name.Equals("tv")){
						facedObject.GetComponent<Animator>().SetTrigger("tvnyala");
					}
					else if(facedObject.name.Equals("lemaridibuka")){
						facedObject.GetComponent<Animator>().SetTrigger("bukalaci");
					}
					else if(facedObject.name.Equals("Saklar")){
						facedObject.GetComponent<Animator>().SetTrigger("ganti");
					}
					else if(facedObject.name.Equals("LemariKunci")){
						// An active first child means the item is still inside; the open animation
						// plays either way.
						if(facedObject.childCount > 0 && facedObject.GetChild(0).gameObject.activeSelf){
							setStatus(Kunci2,ObjectStatus.Picked);
							Destroy(facedObject.GetChild(0).gameObject);
							conversationHandler.showMessage(21);
						}
						facedObject.GetComponent<Animator>().SetTrigger("buka");
					}
					else if(facedObject.name.Equals("lemaridibuka2")){
						facedObject.GetComponent<Animator>().SetTrigger("bukalaci");
					}
					else if(facedObject.name.Equals("Kulkas")){
						if(facedObject.childCount > 0 && facedObject.GetChild(0).gameObject.activeSelf){
							setStatus(Ikan,ObjectStatus.Picked);
							Destroy(facedObject.GetChild(0).gameObject);
							conversationHandler.showMessage(28);
						}
						facedObject.GetComponent<Animator>().SetTrigger("bukakulkas");
					}
					else if(facedObject.name.Equals("LemariDapur")){
						facedObject.GetComponent<Animator>().SetTrigger("bukalemari");
					}
					else if(facedObject.name.Equals("Kunci3")){
						setStatus(Kunci3,ObjectStatus.Picked);
						Destroy(facedObject.gameObject );
					}
					else if(facedObject.name.Equals("PintuKamarMandi")){
						bathroom.gameObject.SetActive(false);
						this.transform.position = posisiKamarMandiDapur;
					}
					else if(facedObject.name.Equals("Pintu3")){
						// Picked but not yet used does nothing here; the key must be applied
						// through a slot button.
						if(getObjectStatus(Kunci3) == ObjectStatus.NotPicked){
							conversationHandler.showMessage(32);
						}
						else if(getObjectStatus(Kunci3) == ObjectStatus.Used){
							bathroom.gameObject.SetActive(true);
							this.transform.position = posisiPintuDapurKamarMandi;
						}
					}
					else if(facedObject.name.Equals("Curtain")){
						// This mission is tracked only through IsBebekCompleted, not objectStatus,
						// so no inventory slot is used.
						if(facedObject.childCount > 0 && facedObject.GetChild(0).gameObject.activeSelf){
							IsBebekCompleted = true;
							animator.SetTrigger("pick");
							Destroy(facedObject.GetChild(0).gameObject);
							conversationHandler.showMessage(40);
						}
						facedObject.GetComponent<Animator>().SetTrigger("bukacurtain");
					}
					else if(facedObject.name.Equals("Kunci4")){
						setStatus(Kunci4,ObjectStatus.Picked);
						Destroy(facedObject.gameObject );
					}
					else if(facedObject.name.Equals("Pintu4")){
						if(getObjectStatus(Kunci4) == ObjectStatus.NotPicked){
							conversationHandler.showMessage(48);
						}
						else if(getObjectStatus(Kunci4) == ObjectStatus.Used){
							bedroom.gameObject.SetActive(true);
							this.transform.position = posisiBacaKamarTidur;
						}
					}
					else if(facedObject.name.Equals("PintuKamar")){
						bedroom.gameObject.SetActive(false);
						this.transform.position = posisiKamarTidurBaca;
					}
					else if(facedObject.name.Equals("KunciLemari")){
						// Pickup needs the cat's Kucing state to be Used, which is set in
						// checkingSlot.
						if(getObjectStatus(Kucing) == ObjectStatus.Used){
							setStatus(KunciLemari,ObjectStatus.Picked);
							Destroy(facedObject.gameObject );
							conversationHandler.showMessage(111);
						}
					}
					else if(facedObject.name.Equals("LemariJaket")){
						if(facedObject.childCount > 0 && facedObject.GetChild(0).gameObject.activeSelf){
							IsJaketCompleted = true;
							animator.SetTrigger("pick");
							Destroy(facedObject.GetChild(0).gameObject);
						}
					}
					else if(facedObject.name.Equals("PintuSecret")){
						secretroom.gameObject.SetActive(true);
						this.transform.position = posisiGudangSecret;
						conversationHandler.showMessage(76);
					}
					else if(facedObject.name.Equals("PintuSecret2")){
						secretroom.gameObject.SetActive(false);
						this.transform.position = posisiSecretGudang;
					}
					else if(facedObject.name.Equals("KunciEmas")){
						setStatus(KunciEmas,ObjectStatus.Picked);
						Destroy(facedObject.gameObject );
						conversationHandler.showMessage(81);
					}
					else if(facedObject.name.Equals("Kunci5")){
						setStatus(Kunci5,ObjectStatus.Picked);
						Destroy(facedObject.gameObject );
						conversationHandler.showMessage(78);
					}
					else if(facedObject.name.Equals("Pintu2")){
						if(getObjectStatus(Kunci2) == ObjectStatus.NotPicked){
							conversationHandler.showMessage(25);
						}
					}
					else if(facedObject.name.Equals("PintuKeluar")){
						if(getObjectStatus(KunciEmas) == ObjectStatus.NotPicked){
							conversationHandler.showMessage(11);
						}
					}
					else if(facedObject.name.Equals("Pintu5")){
						if(getObjectStatus(Kunci5) == ObjectStatus.NotPicked){
							conversationHandler.showMessage(72);
						}
					}
					else if(facedObject.name.Equals("Pintu1")){
						if(getObjectStatus(Kunci1) == ObjectStatus.NotPicked){
							conversationHandler.showMessage(14);
						}
					}
					else if(facedObject.name.Equals("Locker")){
						// Acts only when the Locker object's first child is inactive; the first
						// press shows a message and later presses open the panel.
						if(facedObject.childCount > 0 && !facedObject.GetChild(0).gameObject.activeSelf){
							if(!sudahlocker){
								sudahlocker = true;
								conversationHandler.showMessage(59);
							}
							else{
								Locker.gameObject.SetActive(true);
							}
						}
					}
					else if(facedObject.name.Equals("Gunting")){
						setStatus(Gunting,ObjectStatus.Picked);
						Destroy(facedObject.gameObject );
					}
					else if(facedObject.name.Equals("PintuKerja")){
						// The door animates open and one collider is disabled, so further action
						// presses no longer target it.
						facedObject.GetComponent<Animation>().enabled = true;
						facedObject.gameObject.SetActive(false);
						facedObject.gameObject.SetActive(true);
						conversationHandler.showMessage(63);
						facedObject.collider2D.enabled = false;
					}
				}
				else{
					if(IsJumpAllowed || IsGrounded){
						animator.SetBool("isjumping",true);
						rigidbody2D.AddForce(new Vector2(0,jumpStrength));
						IsGrounded = false;
					}
				}
			}
			else{
				if(IsJumpAllowed || IsGrounded){
					animator.SetBool("isjumping",true);
					rigidbody2D.AddForce(new Vector2(0,jumpStrength));
					IsGrounded = false;
				}
			}
		}
	}
	/// <summary>
	/// Empty marks a free marker; a finger is TouchDown on its first frame and TouchHold on the
	/// frames after.
	/// </summary>
	private enum TouchStatus{
		Empty,TouchDown,TouchHold,TouchUp
	}
}
