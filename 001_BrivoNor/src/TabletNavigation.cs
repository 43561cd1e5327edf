/*
 * Every frame, shows either a task page or a navigation page, depending on whether this object is
 * within distanceThreshold of the current task reported by Level1Manager.
 */
using UnityEngine;

public class TabletNavigation : MonoBehaviour
{
    
    [Header("Settings")]
    [SerializeField] private float distanceThreshold;

    [Header("References")]
    [SerializeField] private GameObject taskPage;
    [SerializeField] private GameObject navigationPage;
    
    /// <summary>
    /// Set in Awake; if several instances exist, the last one to wake is the one used.
    /// </summary>
    public static TabletNavigation instance;
    
    public static float DistanceToCurrentTask => Vector3.Distance(instance.transform.position,
        Level1Manager.Instance.CurrentTask.transform.position);
    /// <summary>
    /// The comparison is strict: with a threshold of 2, a distance of 1.5 shows the task page and
    /// exactly 2 shows navigation.
    /// </summary>
    public static bool InDistanceThreshold => DistanceToCurrentTask < instance.distanceThreshold;
    
    private void Awake()
    {
        instance = this;
    }

    private void Update()
    {
        if (InDistanceThreshold)
        {
            taskPage.SetActive(true);
            navigationPage.SetActive(false);
        }
        else
        {
            taskPage.SetActive(false);
            navigationPage.SetActive(true);
        }
    }
}
