/*
 * Sweeps a circle of CircleRadius from one GameObject toward another with Physics2D.CircleCastAll,
 * stores the hits in the shared args and raises RayHit, and draws the start circle, the path and
 * the end circle as gizmos. Initialize must run first so that args and the layer mask exist.
 */
using System;

using UnityEngine;

namespace CustomPhysicsCast
{
    [Serializable]
    public class CustomPhysicsCirclecast2D : BaseCustomPhysicsCast
    {
        [Header("Circle Information")]
        [Tooltip("If checked, circle cast will use target position relative to parent object instead of world space position")]
        public bool IsLocalPosition;
        public GameObject CircleOrigin;
        public GameObject CircleTarget;
        public float CircleRadius;

        public CustomPhysicsCirclecast2D() : base() { }

        public override void Cast()
        {
            base.Cast();

            // IsLocalPosition picks only the direction, and the distance stays the world gap.
            // Example: origin at world (0,0), target at local (0,2) under an unrotated, unscaled
            // parent at world (1,0). This casts along (0,1) for about 2.24 units, the length of
            // the world offset (1,2).
            args.raycastHits2D = IsLocalPosition ? Physics2D.CircleCastAll(CircleOrigin.transform.position, CircleRadius, CircleTarget.transform.localPosition.normalized, (CircleTarget.transform.position - CircleOrigin.transform.position).magnitude, combinedLayer) : Physics2D.CircleCastAll(CircleOrigin.transform.position, CircleRadius, (CircleTarget.transform.position - CircleOrigin.transform.position).normalized, (CircleTarget.transform.position - CircleOrigin.transform.position).magnitude, combinedLayer);

            OnRayHit(this.args);
        }

        public override void DrawDebug()
        {
            base.DrawDebug();

            Gizmos.color = GizmoColor;
            Gizmos.DrawWireSphere(CircleOrigin.transform.position, CircleRadius);

            if (IsLocalPosition)
            {
                Gizmos.DrawLine(CircleOrigin.transform.position, CircleOrigin.transform.position + CircleTarget.transform.localPosition);
                Gizmos.DrawWireSphere(CircleOrigin.transform.position + CircleTarget.transform.localPosition, CircleRadius);

            }
            else
            {
                Gizmos.DrawLine(CircleOrigin.transform.position, CircleTarget.transform.position);
                Gizmos.DrawWireSphere(CircleTarget.transform.position, CircleRadius);
            }
        }
    }
}
