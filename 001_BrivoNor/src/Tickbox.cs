/*
 * Checkbox whose tick object is hidden at Start and flipped together with isTicked each time
 * InteractWithBox runs.
 */
using UnityEngine;

public class Tickbox : MonoBehaviour
{
    [SerializeField] GameObject tick;
    [HideInInspector] public bool isTicked;

    private void Start()
    {
        isTicked = false;
        tick.SetActive(false);
    }

    public void InteractWithBox()
    {
        isTicked = !isTicked;
        tick.SetActive(!tick.activeSelf);
    }
}
