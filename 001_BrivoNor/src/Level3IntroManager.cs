/*
 * Runs a level in which a row of objects keeps sinking toward matching towers while the player
 * holds keys 1 to 4, or calls InteractWithButton, to push one of them back up. Each frame, Update
 * reads input and derives the sink speed from elapsed time and a difficulty curve. It then moves
 * and clamps the objects and redraws the line pairs that meet at their midpoints. Finally it turns
 * their average descent into loosingPercent, which drives the sound loops, the character scales
 * and the per-second score. Coroutines started in Start play negative thoughts on a timer, reveal
 * the quit button and play a give-up prompt.
 */
using System.Collections;
using System.Collections.Generic;
using NaughtyAttributes;
using UnityEngine;
using UnityEngine.Video;

public class Level3IntroManager : BaseLevelManager
{   
    [SerializeField] private float _fadeSpeedMultiplier = 8f;
    [SerializeField] private float _initialHideDelay = 0.25f;
    [Header("Video Fade In References")]
    [SerializeField] private VideoPlayer[] _videoPlayers;
    [SerializeField] private Renderer[] _videoRenderers;
    /// <summary>
    /// These lists are read by the same index i throughout, so entry i of the towers, intersections
    /// and both line lists belongs to entry i here, and they need at least as many entries as this
    /// one.
    /// </summary>
    [SerializeField][BoxGroup("References")] private List<GameObject> attackers = new List<GameObject>();
    [SerializeField][BoxGroup("References")] private List<GameObject> towers = new List<GameObject>();
    [SerializeField][BoxGroup("References")] private List<GameObject> intersections = new List<GameObject>();
    [SerializeField][BoxGroup("References")] private List<LineRenderer> attackersLines = new List<LineRenderer>();
    [SerializeField][BoxGroup("References")] private List<LineRenderer> towersLines = new List<LineRenderer>();
    [SerializeField][BoxGroup("References")] private GameObject QuitButton;
    [SerializeField][BoxGroup("References")] private GameObject GiveUpSubtitle;

    [HorizontalLine(2f, EColor.Gray)]
    [SerializeField][BoxGroup("Score Settings")] private float scorePerSecond = 10f;

    [HorizontalLine(2f, EColor.Gray)]
    [SerializeField][BoxGroup("Sound Settings")] Vector2 minMaxSoundsDelay;
    [SerializeField][BoxGroup("Sound Settings")] Vector2 minMaxSoundsVolume;

    [HorizontalLine(2f, EColor.Gray)]
    [SerializeField][BoxGroup("Spawnpoint Settings")] private Vector3 spawnpoint;
    [SerializeField][BoxGroup("Spawnpoint Settings")] private float spacing;
    [SerializeField][BoxGroup("Spawnpoint Settings")] private float towerShootingOffset;
    [SerializeField][BoxGroup("Spawnpoint Settings")] private float attackerShootingOffset;

    [HorizontalLine(2f, EColor.Gray)]
    [SerializeField][BoxGroup("Characters Settings")] private GameObject irationalius;
    [SerializeField][BoxGroup("Characters Settings")] private GameObject retman;
    [SerializeField][BoxGroup("Characters Settings")] private Vector2 characterMinMaxSize;

    [HorizontalLine(2f, EColor.Gray)]
    [SerializeField][BoxGroup("Game Settings")] private float height;
    [SerializeField][BoxGroup("Game Settings")] private float repellingSpeed;
    [SerializeField][BoxGroup("Game Settings")] private AnimationCurve onClickRepellingMultiplierCurve;
    [SerializeField][BoxGroup("Game Settings")] private AnimationCurve difficultyCurve;
    [SerializeField][BoxGroup("Game Settings")] private float timeUntilMaxDifficulty = 30f;

    [HorizontalLine(2f, EColor.Gray)]
    [SerializeField, ReadOnly][BoxGroup("Info")] private int currentlyRepellingAttackerIndex;
    [SerializeField, ReadOnly][BoxGroup("Info")] private float attackerSpeed;
    [SerializeField, ReadOnly][BoxGroup("Info")] float loosingPercent;
    float _scoreTime = 0f;

    /// <summary>
    /// Sink speed at full difficulty, equal to repellingSpeed divided by one less than the object
    /// count; for example, repellingSpeed 4 with 5 objects gives 1 unit per second.
    /// </summary>
    private float NearMaxAttackersSpeed => repellingSpeed / (attackers.Count - 1f);

    /// <summary>
    /// The curve is sampled at the seconds elapsed since the last press, so the upward push changes
    /// over time while a key stays held.
    /// </summary>
    private float RepellingForce => repellingSpeed * onClickRepellingMultiplierCurve.Evaluate(Time.time - _lastTimeClicked);

    /// <summary>
    /// Last frame's repelling index; UpdateSound compares against it so the loops switch only when
    /// the index changes.
    /// </summary>
    private int _repellingLastFrame;
    private float _lastTimeClicked;

    /// <summary>
    /// Previous frame's value, so UpdateLoosingPercent reacts only when the percentage changes.
    /// </summary>
    private float _loosingPercentLastFrame;

    /// <summary>
    /// While set, IPlaySounds skips its thoughts so they do not overlap the give-up audio.
    /// </summary>
    private bool _disableSoundInstantiation; 

    private void Start()
    {
        // Both loops start here; UpdateSound later keeps one going and interrupts the other.
        SoundManager.Instance.PlayGlobalSound("InputOn", true, -1, "none");
        SoundManager.Instance.PlayGlobalSound("InputOff", true, -1, "none");
        StartCoroutine(IPlaySounds());
        // The 30-second delay is waited twice: once before the quit button appears and again
        // before the give-up prompt.
        StartCoroutine(IEnableQuitButtonAfterDelay(30f));
        FadeInVideos();
    }

    /// <summary>
    /// Keeps the video renderers hidden until every player reports isPrepared, polling once per
    /// yield, then raises their alpha from 0 to 1.
    /// </summary>
    public async void FadeInVideos()
    {
        SetUIAlpha(0f);
        if (_videoPlayers != null)
        {
            foreach (VideoPlayer videoPlayer in _videoPlayers)
            {
                while (!videoPlayer.isPrepared)
                {
                    await System.Threading.Tasks.Task.Yield();
                }
            }
        }

        float alpha = 0f;
        while (alpha < 1f)
        {
            SetUIAlpha(alpha);
            // Alpha is exactly 0 only on the first pass, so the _initialHideDelay pause happens
            // once; 0.25 becomes a 250 ms delay.
            if (alpha == 0f)
            {
                await System.Threading.Tasks.Task.Delay((int)(_initialHideDelay * 1000));
            }
            await System.Threading.Tasks.Task.Yield();
            // With a multiplier of 8, the fade lasts about an eighth of a second, roughly 8 frames
            // at 60 fps.
            alpha += Time.deltaTime * _fadeSpeedMultiplier;
        }
        // The loop can exit without ever applying a value of 1, so the final alpha is pinned here.
        SetUIAlpha(1f);
    }

    private void SetUIAlpha(float alpha)
    {
        if (_videoRenderers == null)
        {
            return;
        }

        foreach (Renderer videoRenderer in _videoRenderers)
        {
            // Reading Renderer.material gives each renderer its own material instance, so only
            // these renderers fade.
            Color c = videoRenderer.material.color;
            c.a = alpha;
            videoRenderer.material.color = c;
        }
    }

    private void Update()
    {
        // The order matters: input sets the repelling index before movement, speed is computed
        // before it is used, and lines and loosingPercent are derived from this frame's positions
        // before the sound, characters and score read them.
        HandleInput();
        UpdateAttackersSpeed();
        UpdateAttackers();
        UpdateIntersections();
        UpdateLoosingPercent();
        UpdateSound();
        UpdateCharacters();
        UpdateScore();
    }

    private void UpdateScore()
    {
        _scoreTime += Time.deltaTime;
        if (_scoreTime >= 1)
        {
            _scoreTime = 0;
            // The score is mapped from -scorePerSecond to +scorePerSecond; with 10, a
            // loosingPercent of 0.25 gives 5, 0.5 gives 0 and 1 gives -10.
            int score = Mathf.RoundToInt(Mathf.Lerp(-scorePerSecond, scorePerSecond, 1-loosingPercent));
            AddScore(score > 0, score, false);
        }
    }

    private void UpdateCharacters()
    {
        // The two scales move in opposite directions: at loosingPercent 0, irationalius is at the
        // minimum size and retman at the maximum.
        float irrationaliusSize = Mathf.Lerp(characterMinMaxSize.x, characterMinMaxSize.y, loosingPercent);
        float retManSize = Mathf.Lerp(characterMinMaxSize.x, characterMinMaxSize.y, 1 - loosingPercent);

        irationalius.transform.localScale = Vector3.one * irrationaliusSize;
        retman.transform.localScale = Vector3.one * retManSize;
    }

    private void UpdateSound()
    {
        // Runs only on a change; -1 means no key is held, which switches to the InputOff loop.
        if (_repellingLastFrame != currentlyRepellingAttackerIndex)
        {
            if (currentlyRepellingAttackerIndex != -1)
            {
                SoundManager.Instance.ContinueLoop("InputOn");
                SoundManager.Instance.InterruptSound("InputOff");
            }
            else
            {
                SoundManager.Instance.ContinueLoop("InputOff");
                SoundManager.Instance.InterruptSound("InputOn");
            }
        }

        _repellingLastFrame = currentlyRepellingAttackerIndex;
    }

    public void FinishLevel()
    {
        SendDataToFirebaseAndLoadNextScene();

    }

    protected override Firebase.FirebaseLevelProgressModel GetFirebaseLevelData()
    {
        // Wall-clock seconds since the start time stored in StaticLevelSwitching.
        float durationInSeconds = (float)(System.DateTime.Now - StaticLevelSwitching.CurrentLevelStartTime).TotalSeconds;
        return new Firebase.FirebaseLevelProgressModel(Score, durationInSeconds, 0, 0, 0, 0);
    }

    private IEnumerator IOnAllTargetsReachedBottom()
    {
        _disableSoundInstantiation = true;
        SoundManager.Instance.InterruptSound("all");
        SoundManager.Instance.PlayGlobalSound("beep", true, -1, "none");
        // The value returned by PlayGlobalSound is used as a wait, so "giveup" and then
        // "weneedyourhelp" play one after the other.
        yield return new WaitForSeconds(SoundManager.Instance.PlayGlobalSound("giveup", false, -1, "none"));
        yield return new WaitForSeconds(SoundManager.Instance.PlayGlobalSound("weneedyourhelp", false, -1, "none"));
        _disableSoundInstantiation = false;
    }

    private void UpdateLoosingPercent()
    {
        loosingPercent = GetLoosingPercent();
        if (loosingPercent != _loosingPercentLastFrame)
        {
            // GetLoosingPercent reaches 1 only when every object sits at its bottom limit; any
            // other change stops the beep loop.
            if (loosingPercent == 1)
            {
                StartCoroutine(IOnAllTargetsReachedBottom());
            }
            else
            {
                SoundManager.Instance.InterruptSound("beep");
            }
        }

        _loosingPercentLastFrame = loosingPercent;
    }

    private float GetSoundDelay()
    {
        // The delay moves from the x value at loosingPercent 0 to the y value at 1.
        float delay = Mathf.Lerp(minMaxSoundsDelay.x, minMaxSoundsDelay.y, loosingPercent);
        return Random.Range(delay, delay);
    }

    private float GetSoundVolume()
    {
        return Mathf.Lerp(minMaxSoundsVolume.x, minMaxSoundsVolume.y, loosingPercent);
    }

    private IEnumerator IPlaySounds()
    {
        yield return new WaitForSeconds(GetSoundDelay());

        if (!_disableSoundInstantiation)
        {
            CharacterThoughtManager.PlayRandomNegativeThought(GetSoundVolume(), withSubtitles: true);
        }

        // Restarts itself, so thoughts keep playing at intervals while this component runs its
        // coroutines.
        StartCoroutine(IPlaySounds());   
    }

    public void InteractWithButton(int buttonId)
    {
        currentlyRepellingAttackerIndex = buttonId;
        // A buttonId of 0 or less clears or keeps the selection without resetting the click time
        // used by RepellingForce.
        _lastTimeClicked = buttonId > 0 ? Time.time : _lastTimeClicked;
    }

    private void OnDrawGizmos() 
    {
        Gizmos.color = new Color(0.1f, 0.9f, 0.8f, 0.5f);
        float size = 0.1f;

        for (int i = 0; i < attackers.Count; i++)
        {
            // Marks where MoveObjectsToSpawnpoint will place each object.
            Gizmos.DrawCube(GetAttackerSpawnPoint(i), new Vector3(size, size, size));    
        }

        Gizmos.color = new Color(0.9f, 0.1f, 0.3f, 0.5f);
        // Shows a bar at spawnpoint lowered by height, as wide as count times spacing.
        Gizmos.DrawCube(spawnpoint + Vector3.down * height, new Vector3(attackers.Count * spacing, 0.1f, 0.1f));
    }

    private void HandleInput()
    {
        // Because of the else-if chain, only one press registers per frame, and the lowest number
        // wins.
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            currentlyRepellingAttackerIndex = 1;
            _lastTimeClicked = Time.time;
        }
        else if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            currentlyRepellingAttackerIndex = 2;
            _lastTimeClicked = Time.time;
        }
        else if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            currentlyRepellingAttackerIndex = 3;
            _lastTimeClicked = Time.time;
        }
        else if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            currentlyRepellingAttackerIndex = 4;
            _lastTimeClicked = Time.time;
        }

        // Releasing any of the keys clears the selection, even if another key is still held.
        if (Input.GetKeyUp(KeyCode.Alpha1))
        {
            currentlyRepellingAttackerIndex = -1;
        }
        if (Input.GetKeyUp(KeyCode.Alpha2))
        {
            currentlyRepellingAttackerIndex = -1;
        }
        if (Input.GetKeyUp(KeyCode.Alpha3))
        {
            currentlyRepellingAttackerIndex = -1;
        }
        if (Input.GetKeyUp(KeyCode.Alpha4))
        {
            currentlyRepellingAttackerIndex = -1;

        }
    }

    private void UpdateAttackersSpeed()
    {
        // For example, with timeUntilMaxDifficulty 30, at 15 s the curve is sampled at 0.5; after
        // 30 s it stays at 1.
        float gameDifficultyNormalized = Mathf.Clamp01(Time.timeSinceLevelLoad / timeUntilMaxDifficulty);
        float difficulty = difficultyCurve.Evaluate(gameDifficultyNormalized);

        attackerSpeed = Mathf.Lerp(0.0f, NearMaxAttackersSpeed, difficulty);
    }

    private void UpdateAttackers()
    {
        for (int i = 0; i < attackers.Count; i++)
        {
            // The repelling index is 1-based, so key 1 moves entry 0.
            if (i + 1 == currentlyRepellingAttackerIndex)
            {
                attackers[i].transform.position += Vector3.up * RepellingForce * Time.deltaTime;
            }
            else
            {
                attackers[i].transform.position += Vector3.down * attackerSpeed * Time.deltaTime;
            }

            Vector3 pos = attackers[i].transform.position;
            // The height is kept between the tower's shooting point plus attackerShootingOffset
            // and spawnpoint.y, so an object cannot rise above its spawn height or sink below its
            // limit.
            attackers[i].transform.position = new Vector3(
                pos.x,
                Mathf.Clamp(pos.y, (GetTowerShootingPosition(i).y + attackerShootingOffset), spawnpoint.y),
                pos.z);
        }
    }

    /// <summary>
    /// Averages the per-object fractions: 0 when all are at spawn height and 1 when all are at
    /// their bottom limit.
    /// </summary>
    public float GetLoosingPercent()
    {
        float finalPercent = 0;
        int attackerCount = attackers.Count;
        for (int i = 0; i < attackerCount; i++)
        {
            finalPercent += GetAttackerDistancePercent(i);
        }
        return finalPercent / attackerCount;
    }

    /// <summary>
    /// The lines start from points offset upward from each tower and downward from each object.
    /// </summary>
    private Vector3 GetTowerShootingPosition(int i) => towers[i].transform.position + towerShootingOffset * Vector3.up;
    private Vector3 GetAttackerShootingPosition(int i)=> attackers[i].transform.position + attackerShootingOffset * Vector3.down;

    private void UpdateIntersections()
    {
        for (int i = 0; i < intersections.Count; i++)
        {
            // Each line pair is drawn from its two ends to this shared midpoint so the lines meet
            // there.
            intersections[i].transform.position = (GetAttackerShootingPosition(i) + GetTowerShootingPosition(i)) * 0.5f;

            attackersLines[i].positionCount = 2;
            attackersLines[i].SetPosition(0, GetAttackerShootingPosition(i));
            attackersLines[i].SetPosition(1, intersections[i].transform.position);

            towersLines[i].positionCount = 2;
            towersLines[i].SetPosition(0, GetTowerShootingPosition(i));
            towersLines[i].SetPosition(1, intersections[i].transform.position);
        }
    }

    /// <summary>
    /// Centres the row on spawnpoint.x; with 4 objects and spacing 2 around x 0, the positions are
    /// -3, -1, 1 and 3.
    /// </summary>
    private Vector3 GetAttackerSpawnPoint(int i) => new Vector3(spawnpoint.x - (attackers.Count - 1) * spacing * 0.5f + i * spacing, spawnpoint.y, spawnpoint.z);

    private float GetAttackerDistancePercent(int i)
    {
        float attackerSpawnY = GetAttackerSpawnPoint(i).y;
        // This is the same limit used for clamping in UpdateAttackers, so a fully sunk object
        // yields exactly 1.
        float targetLineY = GetTowerShootingPosition(i).y + attackerShootingOffset;
        float attackerTipY = attackers[i].transform.position.y;
        
        // InverseLerp clamps its result to the range 0 to 1.
        return Mathf.InverseLerp(attackerSpawnY, targetLineY, attackerTipY);
    }

    /// <summary>
    /// Exposed as an inspector button; it places the objects at their spawn points, then drops each
    /// tower onto whatever a downward ray hits, leaving a tower in place when nothing is hit.
    /// </summary>
    [Button]
    public void MoveObjectsToSpawnpoint()
    {
        for (int i = 0; i < attackers.Count; i++)
        {
            attackers[i].transform.position = GetAttackerSpawnPoint(i);
        }

        for (int i = 0; i < attackers.Count; i++)
        {
            if (Physics.Raycast(GetAttackerSpawnPoint(i), Vector3.down, out RaycastHit hitInfo))
            {
                towers[i].transform.position = hitInfo.point;
            }
        }
    }

    /// <summary>
    /// Uses real-time waits, so time scale does not affect them.
    /// </summary>
    private IEnumerator IEnableQuitButtonAfterDelay(float delay)
    {
        QuitButton.SetActive(false);
        GiveUpSubtitle.SetActive(false);
        yield return new WaitForSecondsRealtime(delay);
        QuitButton.SetActive(true);
        yield return new WaitForSecondsRealtime(delay);
        _disableSoundInstantiation = true;
        SoundManager.Instance.InterruptSound("all");
        SoundManager.Instance.PlayGlobalSound("giveup", false, -1, "none");
        GiveUpSubtitle.SetActive(true);
        // Keeps the subtitle visible for the length of the first sound named "giveup".
        yield return new WaitForSecondsRealtime(SoundManager.Instance.GetSoundsWithName("giveup")[0].audioClip.length);
        GiveUpSubtitle.SetActive(false);
        _disableSoundInstantiation = false;
    }
}
