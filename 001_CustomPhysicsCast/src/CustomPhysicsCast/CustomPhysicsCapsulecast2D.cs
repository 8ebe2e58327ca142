/*
 * Sweeps a capsule from one GameObject toward another with Physics2D.CapsuleCastAll, stores the
 * hits in the shared args and raises RayHit, and draws wire-mesh gizmos with the assigned
 * CapsuleMesh. Initialize must run before Cast to create args and the layer mask. The gizmo
 * rotation comes from capsuleAngleDirection, which both Initialize and Cast derive from
 * CapsuleDir2D.
 */
using System;

using UnityEngine;

namespace CustomPhysicsCast
{
    [Serializable]
    public class CustomPhysicsCapsulecast2D : BaseCustomPhysicsCast
    {
        [Header("Capsule Information")]
        [Tooltip("If checked, capsule cast will use target position relative to parent object instead of world space position")]
        public bool IsLocalPosition;
        public GameObject CapsuleOrigin;
        public GameObject CapsuleTarget;
        public CapsuleDirection2D CapsuleDir2D;
        public Mesh CapsuleMesh;
        public Vector3 CapsuleSize;
        public float CapsuleAngle;
        public float CapsuleDistance;

        /// <summary>
        /// Z rotation in degrees applied to the gizmo mesh: 0 when CapsuleDir2D is Vertical and 90
        /// for any other value.
        /// </summary>
        private float capsuleAngleDirection;

        public CustomPhysicsCapsulecast2D() : base() { }

        public override void Initialize()
        {
            base.Initialize();

            capsuleAngleDirection = CapsuleDir2D.Equals(CapsuleDirection2D.Vertical) ? 0f : 90f;
        }

        public override void Cast()
        {
            base.Cast();

            // Recomputed on every cast, so a direction changed in the inspector after Initialize
            // still reaches the next gizmo draw.
            capsuleAngleDirection = CapsuleDir2D.Equals(CapsuleDirection2D.Vertical) ? 0f : 90f;
            // CapsuleAngle rotates the cast shape. IsLocalPosition picks the direction, either
            // from the target's local position or from the world offset. The distance is always
            // the world gap between origin and target.
            args.raycastHits2D = IsLocalPosition ? Physics2D.CapsuleCastAll(CapsuleOrigin.transform.position, CapsuleSize, CapsuleDir2D, CapsuleAngle, CapsuleTarget.transform.localPosition.normalized, (CapsuleTarget.transform.position - CapsuleOrigin.transform.position).magnitude, combinedLayer) : Physics2D.CapsuleCastAll(CapsuleOrigin.transform.position, CapsuleSize, CapsuleDir2D, CapsuleAngle, (CapsuleTarget.transform.position - CapsuleOrigin.transform.position).normalized, (CapsuleTarget.transform.position - CapsuleOrigin.transform.position).magnitude, combinedLayer);

            OnRayHit(this.args);
        }

        public override void DrawDebug()
        {
            base.DrawDebug();

            Gizmos.color = GizmoColor;
            Gizmos.DrawWireMesh(CapsuleMesh, CapsuleOrigin.transform.position, Quaternion.Euler(0, 0, capsuleAngleDirection), CapsuleSize);

            if (IsLocalPosition)
            {
                Gizmos.DrawLine(CapsuleOrigin.transform.position, CapsuleOrigin.transform.position + CapsuleTarget.transform.localPosition);
                Gizmos.DrawWireMesh(CapsuleMesh, CapsuleTarget.transform.localPosition * CapsuleDistance, Quaternion.Euler(0, 0, capsuleAngleDirection), CapsuleSize);
            }
            else
            {
                Gizmos.DrawLine(CapsuleOrigin.transform.position, CapsuleTarget.transform.position);
                Gizmos.DrawWireMesh(CapsuleMesh, CapsuleTarget.transform.position * CapsuleDistance, Quaternion.Euler(0, 0, capsuleAngleDirection), CapsuleSize);
            }
        }
    }
}
