/*
 * Editor buttons for a group of character objects. Grab collects the direct children into the
 * list. Randomize shows one of the first eight children of each character at random. LookAtPoint
 * turns each character about the vertical axis to face a point.
 */
using System.Collections.Generic;
using NaughtyAttributes;
using UnityEngine;

public class CharactersManager : MonoBehaviour
{
    [SerializeField] private List<GameObject> characters = new List<GameObject>();
    [SerializeField] private Vector2 lookAtPoint;

    [Button]
    private void Grab()
    {
        characters.Clear();

        foreach (Transform child in transform)
        {
            characters.Add(child.gameObject);
        }
    }

    [Button]
    private void Randomize()
    {
        foreach (GameObject character in characters)
        {
            // The integer Range excludes its upper bound, so the index runs from 0 to 7, and each
            // character needs at least eight children.
            int activeIndex = Random.Range(0, 8);
            for (int i = 0; i < 8; i++)
            {
                if (i == activeIndex)
                    character.transform.GetChild(i).gameObject.SetActive(true);
                else
                    character.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    [Button]
    private void LookAtPoint()
    {
        foreach (GameObject character in characters)
        {
            // The 2D point lies on the ground plane, so its y is compared with world z. Atan2(dx,
            // dz) gives the yaw: a point straight ahead on +z gives 0 degrees, and one off to +x
            // gives 90.
            float yRot = Mathf.Atan2(lookAtPoint.x - character.transform.position.x, lookAtPoint.y - character.transform.position.z) * Mathf.Rad2Deg;
            character.transform.rotation = Quaternion.Euler(new Vector3(0, yRot, 0));
        }
    }
}
