/*
 * Each frame, turns this object toward the current task and shows the distance to it, truncated to
 * whole metres.
 */
using UnityEngine;

public class NavigationArrow : MonoBehaviour
{
    [SerializeField]
    private TMPro.TextMeshPro distanceText;

    private Transform Target => Level1Manager.Instance.CurrentTask.transform;

    private void Update()
    {
        if (Target)
        {
            transform.LookAt(Target);

            distanceText.text = ((int)TabletNavigation.DistanceToCurrentTask).ToString() + "m";
        }
    }
}
