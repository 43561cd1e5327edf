/*
 * Sends its EmotionTask's emotion to Level4Manager when chosen, and switches a highlight shader
 * value on the video renderer; highlighting on is skipped on Android and iOS.
 */
using UnityEngine;

public class Level4InteractableEmotionTask : MonoBehaviour
{
	[SerializeField] private EmotionTask emotionTask;
	[SerializeField] private Renderer videoRenderer;

	public void ChooseEmotionTaskAndSolve()
	{
		Level4Manager.Instance.Solve(emotionTask.Emotion);
	}

	public void EnableHighlight()
	{
		if (Application.platform == RuntimePlatform.Android)
			return;
		if (Application.platform == RuntimePlatform.IPhonePlayer)
			return;
		videoRenderer.material.SetFloat("_HighlightStrength", 2.0f);
	}

	public void DisableHighlight()
	{
		videoRenderer.material.SetFloat("_HighlightStrength", 0.0f);
	}
}
