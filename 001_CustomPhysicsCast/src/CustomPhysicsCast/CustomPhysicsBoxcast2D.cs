/*
 * Sweeps a box from one GameObject toward another with Physics2D.BoxCastAll, stores every hit in
 * the shared args and raises RayHit, and draws gizmos of the start box, the path and the end box.
 * The base Initialize must run before Cast, because it builds the args object and the layer mask
 * that the cast reads.
 */
using System;

using UnityEngine;

namespace CustomPhysicsCast
{
    [Serializable]
    public class CustomPhysicsBoxcast2D : BaseCustomPhysicsCast
    {
        [Header("Box Information")]
        [Tooltip("If checked, boxcast will use target position relative to parent object instead of world space position")]
        public bool IsLocalPosition;
        public GameObject BoxOrigin;
        public GameObject BoxTarget;
        public Vector3 BoxSize;
        public float BoxAngle;

        public CustomPhysicsBoxcast2D() : base() { }

        public override void Cast()
        {
            base.Cast();

            // Distance is the world distance between origin and target, and only the direction
            // depends on IsLocalPosition. For example, origin (0,0) and target (3,4) give
            // direction (0.6,0.8) and distance 5.
            args.raycastHits2D = IsLocalPosition ? Physics2D.BoxCastAll(BoxOrigin.transform.position, BoxSize, BoxAngle, BoxTarget.transform.localPosition.normalized, (BoxTarget.transform.position - BoxOrigin.transform.position).magnitude, combinedLayer) : Physics2D.BoxCastAll(BoxOrigin.transform.position, BoxSize, BoxAngle, (BoxTarget.transform.position - BoxOrigin.transform.position).normalized, (BoxTarget.transform.position - BoxOrigin.transform.position).magnitude, combinedLayer);

            OnRayHit(this.args);
        }

        public override void DrawDebug()
        {
            base.DrawDebug();

            Gizmos.color = GizmoColor;
            Gizmos.DrawWireCube(BoxOrigin.transform.position, BoxSize);

            if (IsLocalPosition)
            {
                Gizmos.DrawLine(BoxOrigin.transform.position, BoxOrigin.transform.position + BoxTarget.transform.localPosition);
                Gizmos.DrawWireCube(BoxOrigin.transform.position + BoxTarget.transform.localPosition, BoxSize);
            }
            else
            {
                Gizmos.DrawLine(BoxOrigin.transform.position, BoxTarget.transform.position);
                Gizmos.DrawWireCube(BoxTarget.transform.position, BoxSize);
            }
        }
    }
}
