/*
 * Drives a list of capsule casts on a GameObject, also outside play mode. Awake initializes every
 * entry, Update casts every entry each frame and OnDrawGizmos draws every entry. The handler is
 * attached only to the entry named SampleCapsulecast while the component is enabled, and it logs
 * the name of each hit GameObject except this one.
 */
using System.Linq;
using System.Collections.Generic;

using UnityEngine;

using CustomPhysicsCast;

[ExecuteInEditMode]
[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(BoxCollider2D))]
public class Sample2DCapsulecast : MonoBehaviour
{
    [SerializeField]
    public List<CustomPhysicsCapsulecast2D> CustomCapsulecast2DList;

    void Awake()
    {
        IEnumerable<CustomPhysicsCapsulecast2D> _CapsulecastList = CustomCapsulecast2DList.Select(capsule => capsule);

        foreach (CustomPhysicsCapsulecast2D _Capsulecast in _CapsulecastList)
        {
            _Capsulecast.Initialize();
        }
    }

    void OnEnable()
    {
        // An entry named SampleCapsulecast must exist, or Find returns null and the subscription
        // throws.
        CustomCapsulecast2DList.Find(x => x.Name.Equals("SampleCapsulecast")).RayHit += capsulecastStrike;
    }

    void OnDisable()
    {
        // Removing a handler that is not attached has no effect, so the repeat in OnDestroy after
        // OnDisable changes nothing.
        CustomCapsulecast2DList.Find(x => x.Name.Equals("SampleCapsulecast")).RayHit -= capsulecastStrike;
    }

    void OnDestroy()
    {
        CustomCapsulecast2DList.Find(x => x.Name.Equals("SampleCapsulecast")).RayHit -= capsulecastStrike;
    }

    void Update()
    {
        IEnumerable<CustomPhysicsCapsulecast2D> _CapsulecastList = CustomCapsulecast2DList.Select(capsule => capsule);

        foreach (CustomPhysicsCapsulecast2D _Capsulecast in _CapsulecastList)
        {
            _Capsulecast.Cast();
        }
    }

    void OnDrawGizmos()
    {
        IEnumerable<CustomPhysicsCapsulecast2D> _CapsulecastList = CustomCapsulecast2DList.Select(capsule => capsule);

        foreach (CustomPhysicsCapsulecast2D _Capsulecast in _CapsulecastList)
        {
            _Capsulecast.DrawDebug();
        }
    }

    private void capsulecastStrike(object sender, BaseCustomPhysicsCastArgs e)
    {
        if (e.raycastHits2D.Count() > 0)
        {
            // Compares instance IDs so hits on this object's own required BoxCollider2D are left
            // out of the log.
            IEnumerable<RaycastHit2D> _HitCapsuleList = e.raycastHits2D.Where(capsule => !capsule.collider.gameObject.GetInstanceID().Equals(this.gameObject.GetInstanceID()));

            foreach (RaycastHit2D _RayHit in _HitCapsuleList)
            {
                Debug.Log("capsule id: " + _RayHit.collider.gameObject.name);
            }
        }
    }
}
