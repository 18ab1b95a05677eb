// Stand-in for the 2D Toolkit sprite animator that src/ uses: a clip played in a loop while the
// animator is enabled, reporting the frame that carries an event.
using UnityEngine;

public class tk2dSpriteAnimationClip
{
	public string name;
	public float fps = 15;
	public int frameCount = 1, eventFrame = -1;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public tk2dSpriteAnimationClip DefaultClip;
	public System.Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;
	public int CurrentFrame;
	float frameTime;

	void Update ()
	{
		for (frameTime += Time.deltaTime * DefaultClip.fps; frameTime >= 1; frameTime--) {
			CurrentFrame = (CurrentFrame + 1) % DefaultClip.frameCount;
			if (CurrentFrame == DefaultClip.eventFrame && AnimationEventTriggered != null)
				AnimationEventTriggered (this, DefaultClip, CurrentFrame);
		}
	}
}
