/*
 * Casts a line from one GameObject toward another with Physics2D.RaycastAll, which keeps every hit
 * along the way instead of only the first. It stores the hits in the shared args and raises
 * RayHit, and its gizmo is the line alone. Initialize must run before Cast.
 */
using System;

using UnityEngine;

namespace CustomPhysicsCast
{
    [Serializable]
    public class CustomPhysicsRaycast2D : BaseCustomPhysicsCast
    {
        [Header("Ray Information")]
        [Tooltip("If checked, raycast will use target position relative to parent object instead of world space position")]
        public bool IsLocalPosition;
        public GameObject RayOrigin;
        public GameObject RayTarget;

        public CustomPhysicsRaycast2D() : base() { }

        public override void Cast()
        {
            base.Cast();

            // Length is the world distance between the two objects: origin (0,0) and target (3,4)
            // cast 5 units along (0.6,0.8). With IsLocalPosition, only the direction comes from
            // the target's local position.
            args.raycastHits2D = IsLocalPosition ? Physics2D.RaycastAll(RayOrigin.transform.position, RayTarget.transform.localPosition.normalized, (RayTarget.transform.position - RayOrigin.transform.position).magnitude, combinedLayer) : Physics2D.RaycastAll(RayOrigin.transform.position, (RayTarget.transform.position - RayOrigin.transform.position).normalized, (RayTarget.transform.position - RayOrigin.transform.position).magnitude, combinedLayer);

            OnRayHit(this.args);
        }

        public override void DrawDebug()
        {
            base.DrawDebug();

            Gizmos.color = GizmoColor;

            if (IsLocalPosition)
            {
                Gizmos.DrawLine(RayOrigin.transform.position, RayOrigin.transform.position + RayTarget.transform.localPosition);
            }
            else
            {
                Gizmos.DrawLine(RayOrigin.transform.position, RayTarget.transform.position);
            }
        }
    }
}
