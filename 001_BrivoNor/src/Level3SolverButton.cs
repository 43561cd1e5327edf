/*
 * One solver choice in level 3. It holds a PositiveCharacter and a sprite. Solve sends the
 * character to Level3Manager.Instance.SolveCurrentTask, and the manager reads GetSolverSprite for
 * its drag ghost. The highlight methods switch a shader float and the ray particles.
 */
#region

using NaughtyAttributes;
using UnityEngine;
using UnityEngine.Video;

#endregion

public class Level3SolverButton : MonoBehaviour
{
	[SerializeField] [BoxGroup("Settings")] private Material            hologramMaterial;
	[SerializeField] [BoxGroup("Settings")] private Color               hologramColor;
	[SerializeField] [BoxGroup("Settings")] private float tintStrength = 0.1f;
	[SerializeField] [BoxGroup("Settings")] private Emotion.PositiveCharacter solver;
	[SerializeField] [BoxGroup("Settings")] private Sprite      _solverSprite;

	[SerializeField] [BoxGroup("References")]
	private VideoPlayer videoPlayer;

	[SerializeField] [BoxGroup("References")]
	private ParticleSystem foregroundRays;

	[SerializeField] [BoxGroup("References")]
	private ParticleSystem backgroundRays;

	[SerializeField] [BoxGroup("References")]
	private SpriteRenderer backgroundSprite;

	[SerializeField] [BoxGroup("References")]
	private SpriteRenderer foregroundBaseSprite;

	[SerializeField] [BoxGroup("References")]
	private SpriteRenderer backgroundBaseSprite;

	private Renderer hologramRenderer;

	/// <summary>
	/// Cached here, so EnableHighlight and DisableHighlight only work once Start has run. Unity's
	/// Renderer.material gives them a per-renderer material.
	/// </summary>
	private void Start() => hologramRenderer = videoPlayer.GetComponent<Renderer>();

	[Button]
	private void ApplyTintColor()
	{
		// Gives this renderer its own copy of the material and tints that copy, leaving the shared
		// source asset as it is.
		videoPlayer.GetComponent<Renderer>().material = new Material(hologramMaterial);
		// Moves white toward hologramColor by tintStrength; the default 0.1 is 10% of the way.
		videoPlayer.GetComponent<Renderer>().material.SetColor("_ColorTint", Color.Lerp(Color.white, hologramColor, tintStrength));
		// Takes only RGB from hologramColor and keeps each sprite's own alpha.
		backgroundSprite.color     = new Color(hologramColor.r, hologramColor.g, hologramColor.b, backgroundSprite.color.a);
		foregroundBaseSprite.color = new Color(hologramColor.r, hologramColor.g, hologramColor.b, foregroundBaseSprite.color.a);
		backgroundBaseSprite.color = new Color(hologramColor.r, hologramColor.g, hologramColor.b, backgroundBaseSprite.color.a);
	}

	public void EnableHighlight()
	{
		hologramRenderer.material.SetFloat("_HighlightStrength", 2.0f);
		backgroundRays.gameObject.SetActive(true);
		foregroundRays.gameObject.SetActive(true);
	}

	public void DisableHighlight()
	{
		hologramRenderer.material.SetFloat("_HighlightStrength", 0.0f);
		backgroundRays.gameObject.SetActive(false);
		foregroundRays.gameObject.SetActive(false);
	}

	[Button]
	public void Solve() => Level3Manager.Instance.SolveCurrentTask(solver);
	public Sprite GetSolverSprite() => _solverSprite;
}
