/*
 * At start, walks the hierarchy depth-first and collects every descendant tagged "Droppable" into
 * droppables and every one tagged "Spawner" into spawners.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObstacleController : MonoBehaviour
{
    public List<GameObject> droppables;
    public List<GameObject> spawners;
    // Start is called before the first frame update
    void Start()
    {
        droppables = new List<GameObject>();
        search(transform, droppables, "Droppable");
        search(transform, spawners, "Spawner");
    }

    private void search(Transform parent, List<GameObject> list, string tagName) {
        // This returns parent's own transform, and enumerating a Transform visits its direct
        // children, so each call goes one level down.
        Transform children = parent.GetComponentInChildren<Transform>();
        if (children != null) {
            foreach (Transform child in children) {
                if (child.gameObject.tag == tagName) {
                    list.Add(child.gameObject);
                }
                search(child, list, tagName);
            }
        }
    }
}
