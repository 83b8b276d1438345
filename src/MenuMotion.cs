/*
 * Slides a UI panel on and off screen along an animation curve, and holds back a button's click
 * actions until the panel has slid back. Start switches off the persistent actions on child
 * buttons, except those aimed at a MenuMotion or named in the ignore list. SetButton records the
 * clicked button and PlayAnim starts a run. LateUpdate then advances evalTime with unscaled time,
 * and EvaluateCurve places the panel. When a backward run ends, AnimCompleteInvoke fires the stored
 * button's actions but those aimed at this panel, then makes the button wait for the panel again.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuMotion : MonoBehaviour {

	//Begin control by clicking the button to browse the panel this object is on.
	private Button functionButton;
	//How quickly the animation plays.
	public float timeScale = 0.2f;
	//Set this on the main menu to true.
	public bool playOnAwake = false;
	public AnimationCurve curve = AnimationCurve.EaseInOut (0,0,1,1);
	//How far off screen it should animate in/out. 1 = 100%
	public float scale = 1f;
	/// <summary>
	/// Curve progress, from 0 (panel at startPos) to 1 (panel a full offset away); it can pass
	/// either end by one frame's step before LateUpdate stops the run.
	/// </summary>
	private float evalTime = 0f;
	private bool evaluate = false;
	private RectTransform rect;
	private Vector2 screenSize;
	//Prevent the object from animating out at the same time as its clicked. 
	//Comma seperated list of functions to ignore.
	private string ignoreFunctionsNamed = "PlayOneShot,PlaySFX";
	private string[] ignoreNamed;
	//Reverse the pingpong effect. Entering the scene sets the same animation to move backwards @ new timescale
	public bool reverse = true;
	//Direction of the motion entering the screen. 1 = Left,Up.  -1 = Right,Down. 
	public Vector2 direction = new Vector2 (0, 1);
	/// <summary>
	/// +1 while playing forwards and -1 backwards; only the end of a -1 run fires the stored
	/// button's actions.
	/// </summary>
	private float evalDirection = 1f;
	private Vector3 rectPosition = Vector3.zero;
	private Vector3 startPos = Vector3.zero;

	private void Awake () {
		
	}
	
	private void Start () {
		ParseIgnoreFunctions ();

		// Offsets are measured against the UIManager's rect, so with direction (0,1) and scale 1
		// on a 1920-high canvas the panel moves 1920 units up at evalTime 1.
		RectTransform rectTrans = UIManager.Instance.GetComponent<RectTransform>();
		screenSize = new Vector2(rectTrans.rect.width, rectTrans.rect.height);
		rect = GetComponent<RectTransform>();
		// Captured before the first evaluation; every later position is startPos plus an offset,
		// so moving the panel by other means is overwritten on the next evaluated frame.
		startPos= rect.anchoredPosition;
		if(rect!=null) EvaluateCurve(evalTime);
		
		//Disable every button.
		foreach(Button b in GetComponentsInChildren<Button>()){
			for(int i = 0; i < b.onClick.GetPersistentEventCount(); i++){
				//Ignore the current objects buttons & any ignored functions.
				if(b.onClick.GetPersistentTarget(i).GetType() != GetType() && !IgnoreFunction(b.onClick.GetPersistentMethodName(i))){
					// Switched off so a click only reaches MenuMotion methods and the ignored
					// sound calls; the other actions wait for AnimCompleteInvoke.
					b.onClick.SetPersistentListenerState(i, UnityEngine.Events.UnityEventCallState.Off);
				}
			}
		}
		
		if(playOnAwake)PlayAnim(true);
	}

	private void ParseIgnoreFunctions () {
		ignoreNamed = ignoreFunctionsNamed.Split(',');
	}

	/// <summary>
	/// Exact, case-sensitive match against the comma-split list, so a space after a comma in
	/// ignoreFunctionsNamed would stop that name from matching.
	/// </summary>
	private bool IgnoreFunction (string s) {
		bool ret = false;
		for(int i = 0; i < ignoreNamed.Length && !ret; i++){
			ret |= ignoreNamed[i] == s;
		}
		return ret;
	}
	
	private void LateUpdate () {
		if(evaluate){
			if(evalTime >= 0 && evalTime <= 1){
				// Unscaled time keeps panels moving while Time.timeScale is zero; with timeScale
				// 0.2 a full run from 0 to 1 takes 5 seconds.
				evalTime += Time.unscaledDeltaTime * timeScale * evalDirection;
				EvaluateCurve(evalTime);
			}else if(evalTime < 0 || evalTime > 1){
				evaluate = false;
				if(evalDirection == -1)AnimCompleteInvoke();
			}
		}
	}
	
	private void EvaluateCurve (float t) {
		float evalV = 0f;
		float invEvalV = evalTime;
		
		// Backward runs with reverse on mirror the curve, so the return trip has the outbound
		// shape seen from the other end; the position comes from the evalTime field, not the t
		// argument.
		if(reverse && evalDirection < 0){
			evalV = 1 - curve.Evaluate(1- evalTime);
		}else{
			evalV = curve.Evaluate(evalTime);
			invEvalV = 1- evalTime;
		}
		
		// Example: evalV 0.5, screen 1080x1920, direction (0,1), scale 1 gives an offset of (0,
		// 960) added to startPos.
		rectPosition = (evalV * new Vector3(screenSize.x*direction.x, screenSize.y*direction.y, 0) * scale) + startPos;
		rect.anchoredPosition = rectPosition;
	}
	
	public void PlayAnim (bool forwards) {
		evaluate = true;
		evalDirection = forwards ? 1 : -1;
		// Forwards starts at startPos and moves out by the full offset; backwards starts at the
		// full offset and returns to startPos.
		evalTime = forwards ? 0 : 1;
		PlayAudio();
	}

	/// <summary>
	/// Sets the raw state with no range check; an evalTime outside 0..1 with evaluate true just
	/// ends on the next LateUpdate without moving the panel.
	/// </summary>
	public void SetAnimProps (bool evaluate, float evalDirection, float evalTime) {
		this.evaluate = evaluate;
		this.evalDirection = evalDirection;
		this.evalTime = evalTime;
		PlayAudio();
	}

	private void PlayAudio () {
		AudioSource aud = GetComponent<AudioSource>();
		if(aud != null && aud.isActiveAndEnabled){
			aud.Play();
		}
	}
	
	/// <summary>
	/// Must run before a backward run ends, because AnimCompleteInvoke reads functionButton at that
	/// moment.
	/// </summary>
	public void SetButton (Button b) {
		functionButton = b;
		AnimBeginDisableButton();
	}
	
	/// <summary>
	/// Fires the button's actions at once, without waiting for this panel, by skipping listeners
	/// aimed at this exact instance; the listener states stay as set afterwards.
	/// </summary>
	public void IgnoreButton (Button b) {
		for(int i = 0; i < b.onClick.GetPersistentEventCount(); i++){
			
			//Enable the actions on the button. If the target is this object, disable.
			if(b.onClick.GetPersistentTarget(i) != this){
				b.onClick.SetPersistentListenerState(i, UnityEngine.Events.UnityEventCallState.EditorAndRuntime);
			}else{
				b.onClick.SetPersistentListenerState(i, UnityEngine.Events.UnityEventCallState.Off);
			}
		}
		b.onClick.Invoke();
	}
	
	private void AnimBeginDisableButton () {
		if(functionButton != null){
			for(int i = 0; i < functionButton.onClick.GetPersistentEventCount(); i++){
				
				//Disable the actions on the button, except those on this type or ignored ones. (for couroutine awkward timing issues)
				if(functionButton.onClick.GetPersistentTarget(i).GetType() != GetType() && !IgnoreFunction(functionButton.onClick.GetPersistentMethodName(i))){
					functionButton.onClick.SetPersistentListenerState(i, UnityEngine.Events.UnityEventCallState.Off);
				}else{
					// MenuMotion and ignored listeners are forced back on so the click still
					// drives the animation and the sound.
					functionButton.onClick.SetPersistentListenerState(i, UnityEngine.Events.UnityEventCallState.EditorAndRuntime);
				}
			}
		}
	}

	private void AnimCompleteInvoke () {
		if(functionButton != null){
			for(int i = 0; i < functionButton.onClick.GetPersistentEventCount(); i++){
				//Enable the actions on the button except for the ignored functions and this panel's own.
				if(IgnoreFunction(functionButton.onClick.GetPersistentMethodName(i)) || functionButton.onClick.GetPersistentTarget(i) == this){
					functionButton.onClick.SetPersistentListenerState(i, UnityEngine.Events.UnityEventCallState.Off);
				}else{
					functionButton.onClick.SetPersistentListenerState(i, UnityEngine.Events.UnityEventCallState.EditorAndRuntime);
				}
			}
			functionButton.onClick.Invoke();
			// Back to waiting, so the next click slides the panel first again.
			AnimBeginDisableButton();
		}
	}
	
}
