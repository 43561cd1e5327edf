/*
 * Plays screen-fade animations by setting Animator triggers and changes scene behind a fade. The
 * first instance found in the scene is cached as the shared Instance. The Animator is fetched in
 * Start, so the trigger methods work only after Start has run.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Crossfade : MonoBehaviour
{
  private static Crossfade _instance;
  
  private Animator _animator;
  public static Crossfade Instance
  {
    get
    {
      if (_instance == null)
      {
        return _instance = FindObjectOfType<Crossfade>();
      }
		
      return _instance;
    }
  }

  /// <summary>
  /// Unfreezing on Start is skipped if StopUnfreeze was called before this object's Start ran.
  /// </summary>
  private bool _unfreeze = true;

  private void Start()
  {
    _animator = GetComponent<Animator>();
    if (_unfreeze) Unfreeze();
  }

  public void StopUnfreeze()
  {
    _unfreeze = false;
  }
  
  public void Freeze()
  {
    _animator.SetTrigger("Freeze");
  }

  public void Unfreeze()
  {
    _animator.SetTrigger("Unfreeze");
  }

  public void Blink()
  {
    _animator.SetTrigger("Blink");
  }

  public void BlinkOut()
  {
    _animator.SetTrigger("BlinkOut");
  }

  public void Reset()
  {
    _animator.SetTrigger("Blink");
    _animator.SetTrigger("BlinkOut");
    _animator.SetTrigger("Reset");
  }

  public void CrossToScene(int sceneIndex, float timeOffset = 0)
  {
    StartCoroutine(LoadLevelCoroutine(sceneIndex, timeOffset));
  }

  private IEnumerator LoadLevelCoroutine(int sceneIndex, float timeOffset = 0f)
  {
    // Waits timeOffset seconds, fires Start, then waits a fixed 1.5 s for the fade before loading
    // by build index; with the default offset of 0 the load comes 1.5 s after the call.
    yield return new WaitForSeconds(timeOffset);
    _animator.SetTrigger("Start");
    yield return new WaitForSeconds(1.5f);
    SceneManager.LoadScene(sceneIndex);
  }
}
