/*
 * Holds the settings shared by every cast type: a name used to look casts up, layers merged into
 * one mask, a gizmo colour and a RayHit event. Initialize builds the reusable args and the mask,
 * and subclasses fill args in Cast and pass it to OnRayHit.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using UnityEngine;

namespace CustomPhysicsCast
{
    public class BaseCustomPhysicsCastArgs : EventArgs
    {
        /// <summary>
        /// Replaced by each 2D cast, and the same args instance goes to every RayHit call.
        /// </summary>
        public RaycastHit2D[] raycastHits2D;

        public RaycastHit[] raycastHits;

        public BaseCustomPhysicsCastArgs() : base() { }
    }

    [Serializable]
    public abstract class BaseCustomPhysicsCast : ICustomPhysicsCast
    {
        public event EventHandler<BaseCustomPhysicsCastArgs> RayHit;
        [Header("Basic information")]
        public string Name;
        [Space(5)]
        [Header("Physics Information")]
        [Tooltip("If checked, any objects with layers selected in Layer Mask List is ignored and all other layers are detected")]
        public bool IsIgnoreLayers;
        public List<LayerMask> LayerMaskList;

        protected BaseCustomPhysicsCastArgs args;
        protected LayerMask combinedLayer;
        [Space(5)]
        [Header("Debug Information")]
        [ColorUsage(true)]
        public Color GizmoColor = Color.black;

        protected BaseCustomPhysicsCast() : base() { }

        public virtual void Initialize()
        {
            args = new BaseCustomPhysicsCastArgs();

            IEnumerable<LayerMask> layerMaskList = LayerMaskList.Select(layer => layer);

            combinedLayer.value = 0;

            // ORs the masks together: layers 8 (256) and 9 (512) give 768. With IsIgnoreLayers,
            // the bitwise NOT then keeps every layer except those two.
            foreach (LayerMask layer in layerMaskList)
            {
                combinedLayer.value |= layer.value;
            }

            if (IsIgnoreLayers)
            {
                combinedLayer.value = ~combinedLayer.value;
            }
        }

        public virtual void Cast()
        {

        }

        public virtual void DrawDebug()
        {

        }

        public virtual void OnRayHit(BaseCustomPhysicsCastArgs e)
        {
            // Copied to a local so a subscriber removed between the null check and the call cannot
            // leave a null delegate.
            EventHandler<BaseCustomPhysicsCastArgs> handler = RayHit;

            if (handler != null)
            {
                handler.Invoke(this, e);
            }
        }
    }
}
