/*
 * Editor tool that spawns one instance of the emotion task prefab for each clip in the repository
 * and starts it. The instances are laid out in a grid that fills columns of yCount from the bottom
 * up, one column at a time.
 */
using System.Collections.Generic;
using NaughtyAttributes;
using UnityEngine;
using UnityEngine.Video;

public class ClipsPreviewer : MonoBehaviour
{
    [SerializeField] private GameObject emotionTask;
    [SerializeField] private EmotionClipsRepository repo;
    [SerializeField] private int yCount;

    [SerializeField] private float xSpacing = 1;
    [SerializeField] protected float ySpacing = 1;

    [Button()]
    public void Clear()
    {
        transform.Clear();
    }

    [Button()]
    public void SpawnVideos()
    {
        transform.Clear();
        List<EmotionClip> clips = repo.GetEmotionClips();
        // Rounded up, so the remainder fills a last, shorter column: 10 clips in 3 rows take 4
        // columns. A yCount of 0 throws.
        int xCount = (clips.Count + yCount - 1) / yCount;
        int clipIndex = 0;
        for (int x = 0; x < xCount; x++)
        {
            for (int y = 0; y < yCount && clipIndex < clips.Count; y++)
            {
                // Each grid step is 1 plus the spacing, so with xSpacing 1, column 2 sits at x =
                // 4.
                Vector3 pos = new Vector3(x + x * xSpacing, y + y * ySpacing, 0);
                SpawnClip(emotionTask, clips[clipIndex], pos);
                clipIndex++;
            }
        }
    }
    public void SpawnClip(GameObject clipObject, EmotionClip clip, Vector3 pos)
    {
        GameObject taskObject = Instantiate(clipObject, this.transform);
        // Sets the world position rather than the local one, so the grid is placed from the world
        // origin and not from this object.
        taskObject.transform.position = pos;
        EmotionTask task = taskObject.GetComponent<EmotionTask>();
        task.AssignClipToVideoPlayer(clip);
        task.BeginTask();
    }
}
