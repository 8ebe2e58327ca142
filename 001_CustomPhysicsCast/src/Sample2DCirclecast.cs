/*
 * Runs a list of circle casts on a GameObject in the editor and in play mode. Each entry is
 * initialized in Awake, cast every Update and drawn in OnDrawGizmos. Only the entry named
 * CentreCircle gets a handler, attached in OnEnable and removed in OnDisable and OnDestroy, and
 * that handler logs each hit object other than this one.
 */
using System.Linq;
using System.Collections.Generic;

using UnityEngine;

using CustomPhysicsCast;

[ExecuteInEditMode]
[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(BoxCollider2D))]
public class Sample2DCirclecast : MonoBehaviour
{
    [SerializeField]
    public List<CustomPhysicsCirclecast2D> CustomCirclecast2DList;

    void Awake()
    {
        IEnumerable<CustomPhysicsCirclecast2D> _CirclecastList = CustomCirclecast2DList.Select(circlecast => circlecast);

        foreach (CustomPhysicsCirclecast2D _Circlecast in _CirclecastList)
        {
            _Circlecast.Initialize();
        }
    }

    void OnEnable()
    {
        // Needs an entry named CentreCircle, since Find returns null when none matches and this
        // line then throws.
        CustomCirclecast2DList.Find(x => x.Name.Equals("CentreCircle")).RayHit += circlecastStrike;
    }

    void OnDisable()
    {
        CustomCirclecast2DList.Find(x => x.Name.Equals("CentreCircle")).RayHit -= circlecastStrike;
    }

    void OnDestroy()
    {
        CustomCirclecast2DList.Find(x => x.Name.Equals("CentreCircle")).RayHit -= circlecastStrike;
    }

    void Update()
    {
        // Every entry is cast each frame, though only CentreCircle has a subscriber, so the others
        // raise RayHit with no listeners.
        IEnumerable<CustomPhysicsCirclecast2D> _CircleList = CustomCirclecast2DList.Select(circle => circle);

        foreach (CustomPhysicsCirclecast2D _Circlecast in _CircleList)
        {
            _Circlecast.Cast();
        }
    }

    void OnDrawGizmos()
    {
        IEnumerable<CustomPhysicsCirclecast2D> _CircleList = CustomCirclecast2DList.Select(circle => circle);

        foreach (CustomPhysicsCirclecast2D _Circlecast in _CircleList)
        {
            _Circlecast.DrawDebug();
        }
    }

    private void circlecastStrike(object sender, BaseCustomPhysicsCastArgs e)
    {
        if (e.raycastHits2D.Count() > 0)
        {
            IEnumerable<RaycastHit2D> _HitCircleList = e.raycastHits2D.Where(circle => !circle.collider.gameObject.GetInstanceID().Equals(this.gameObject.GetInstanceID()));

            foreach (RaycastHit2D _RayHit in _HitCircleList)
            {
                Debug.Log("circle id: " + _RayHit.collider.gameObject.name);
            }
        }
    }
}
