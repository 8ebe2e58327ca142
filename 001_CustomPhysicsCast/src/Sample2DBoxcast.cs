/*
 * Runs a list of box casts on a GameObject in both the editor and play mode. Awake initializes
 * each one, Update casts each one every frame and OnDrawGizmos draws each one. Only the cast named
 * SampleBoxcast is subscribed to, from OnEnable until OnDisable or OnDestroy, and its handler logs
 * the name of each hit object other than this one.
 */
using System.Linq;
using System.Collections.Generic;

using UnityEngine;

using CustomPhysicsCast;

[ExecuteInEditMode]
[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(BoxCollider2D))]
public class Sample2DBoxcast : MonoBehaviour
{
    [SerializeField]
    public List<CustomPhysicsBoxcast2D> CustomBoxcast2DList;

    void Awake()
    {
        IEnumerable<CustomPhysicsBoxcast2D> _BoxcastList = CustomBoxcast2DList.Select(boxcast => boxcast);

        foreach (CustomPhysicsBoxcast2D _Boxcast in _BoxcastList)
        {
            _Boxcast.Initialize();
        }
    }

    void OnEnable()
    {
        // Requires an entry named SampleBoxcast, because List.Find returns null when none matches
        // and this line then throws.
        CustomBoxcast2DList.Find(x => x.Name.Equals("SampleBoxcast")).RayHit += boxcastStrike;
    }

    void OnDisable()
    {
        CustomBoxcast2DList.Find(x => x.Name.Equals("SampleBoxcast")).RayHit -= boxcastStrike;
    }

    void OnDestroy()
    {
        CustomBoxcast2DList.Find(x => x.Name.Equals("SampleBoxcast")).RayHit -= boxcastStrike;
    }

    void Update()
    {
        IEnumerable<CustomPhysicsBoxcast2D> _BoxcastList = CustomBoxcast2DList.Select(box => box);

        foreach (CustomPhysicsBoxcast2D _Boxcast in _BoxcastList)
        {
            _Boxcast.Cast();
        }
    }

    void OnDrawGizmos()
    {
        IEnumerable<CustomPhysicsBoxcast2D> _BoxcastList = CustomBoxcast2DList.Select(box => box);

        foreach (CustomPhysicsBoxcast2D _Boxcast in _BoxcastList)
        {
            _Boxcast.DrawDebug();
        }
    }

    private void boxcastStrike(object sender, BaseCustomPhysicsCastArgs e)
    {
        if (e.raycastHits2D.Count() > 0)
        {
            // Drops hits on this GameObject's own collider, which the required BoxCollider2D may
            // put in the cast's path.
            IEnumerable<RaycastHit2D> _HitBoxList = e.raycastHits2D.Where(box => !box.collider.gameObject.GetInstanceID().Equals(this.gameObject.GetInstanceID()));

            foreach (RaycastHit2D _RayHit in _HitBoxList)
            {
                Debug.Log("box id: " + _RayHit.collider.gameObject.name);
            }
        }
    }
}
