/*
 * Drives background characters and their thrown props. The waiter and chef tween across the scene,
 * then turn around and wait a random time before walking back. The chef also switches between two
 * scales and two height and depth lanes. Each thrower animator raises an animation event that
 * restarts its prop's tween from the beginning. PausePressed and PauseRelease freeze and resume
 * the four thrower animators.
 */
using UnityEngine;

public class SpritesManager : MonoBehaviour {

	public TweenPosition waiterAnimation;
	public TweenPosition chefAnimation;
	public tk2dSpriteAnimator cakeThrower;
	public tk2dSpriteAnimator foodThrower;
	public tk2dSpriteAnimator chairThrower;
	public tk2dSpriteAnimator vadapavThrower;
	public TweenPosition cake;
	public TweenPosition chair;
	public TweenPosition food;
	public TweenPosition vadapav;
	private Vector3 chefLocalScale;
	/// <summary>
	/// Holds the other lane's y and z; it is swapped with the tween endpoints on every chef turn.
	/// </summary>
	private Vector3 tweenChefPos;
	// Use this for initialization
	void Start () {
		chefLocalScale = new Vector3(0.07f, 0.07f, 0.07f);
		tweenChefPos = new Vector3(0.0f, -0.05f, 0.08f);
		// Hooks each thrower's animation event so the matching prop launches on that frame.
		vadapavThrower.AnimationEventTriggered = vadapavAnimationEventDelegate;
		cakeThrower.AnimationEventTriggered = cakeAnimationEventDelegate;
		chairThrower.AnimationEventTriggered = chairAnimationEventDelegate;
		foodThrower.AnimationEventTriggered = foodAnimationEventDelegate;
	}

	public void WaiterAnimationOver () {
		// Swapping from and to makes the next run go back the way it came.
		Vector3 tempVec = waiterAnimation.from;
		waiterAnimation.from = waiterAnimation.to;
		waiterAnimation.to = tempVec;
		waiterAnimation.tweenFactor = 0.0f;
		waiterAnimation.transform.localEulerAngles -= new Vector3(0, 180, 0);
		waiterAnimation.enabled = false;
		// The integer Range gives 15 to 19 seconds before the waiter moves again.
		Invoke("setEnableWaiter", Random.Range(15, 20));
	}

	void setEnableWaiter() {
		waiterAnimation.enabled = true;
	}

	public void chefAnimationOver () {
		Vector3 temp = chefAnimation.from;
		chefAnimation.from = chefAnimation.to;
		chefAnimation.to = temp;
		chefAnimation.tweenFactor = 0.0f;
		chefAnimation.transform.localEulerAngles -= new Vector3(0, 180, 0);
		// Swaps the current scale with the stored one, so the chef alternates between two sizes.
		temp = chefAnimation.transform.localScale;
		chefAnimation.transform.localScale = chefLocalScale;
		chefLocalScale = temp;
		temp = chefAnimation.from;
		// Both endpoints keep their x but take the stored lane's y and z. The previous from is
		// then stored for the next turn, so the first turn moves the chef to y -0.05, z 0.08.
		chefAnimation.from = new Vector3(chefAnimation.from.x, tweenChefPos.y, tweenChefPos.z);
		chefAnimation.to = new Vector3(chefAnimation.to.x, tweenChefPos.y, tweenChefPos.z);
		tweenChefPos = temp;
		chefAnimation.enabled = false;
		// Waits 8 to 11 whole seconds before the chef walks again.
		Invoke("setEnableChef", Random.Range(8, 12));	
	}

	void setEnableChef() {
		chefAnimation.enabled = true;
	}

	void vadapavAnimationEventDelegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip, int frameNum) {
		// Resetting tweenFactor restarts the prop's flight from its start point on every event.
		vadapav.tweenFactor = 0.0f;
		vadapav.enabled = true;
	}

	void cakeAnimationEventDelegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip, int frameNum) {
		cake.tweenFactor = 0.0f;
		cake.enabled = true;
	}

	void chairAnimationEventDelegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip, int frameNum) {
		chair.tweenFactor = 0.0f;
		chair.enabled = true;
	}

	void foodAnimationEventDelegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip, int frameNum) {
		food.tweenFactor = 0.0f;
		food.enabled = true;
	}

	public void PausePressed() {
		// Disabling the animators freezes the throw animations, so no new prop events fire while
		// paused.
		cakeThrower.enabled = false;
		foodThrower.enabled = false;
		vadapavThrower.enabled = false;
		chairThrower.enabled = false;
	}

	public void PauseRelease() {
		cakeThrower.enabled = true;
		foodThrower.enabled = true;
		vadapavThrower.enabled = true;
		chairThrower.enabled = true;
	}
}
