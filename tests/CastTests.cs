/*
 * Checks the custom 2D ray, box, circle and capsule casts against the CastSamples scene. The
 * constructor loads that scene and steps it once before each test. The hits helper is the shared
 * path: it initializes a cast, subscribes to its RayHit event to capture collider names in hit
 * order, runs Cast and returns the list. Tests move scene objects between casts to show which
 * geometry a segment or swept shape reaches. Others check the gizmo strings and console lines the
 * sample components produce.
 */
using System.Collections.Generic;
using System.Linq;
using CustomPhysicsCast;
using UnityEngine;
using Xunit;

public class CastTests : EngineTest
{
    /// <summary>
    /// defaultLayer has only bit 0 set, while trunk has only the bit numbered by Scenes.TrunkLayer,
    /// so a list holding both covers two separate layers.
    /// </summary>
    static readonly LayerMask defaultLayer = 1, trunk = 1 << Scenes.TrunkLayer;

    public CastTests()
    {
        // One step gives the scene's components a frame to run before any cast is made.
        Host.LoadScene("CastSamples");
        Host.Step();
    }

    static List<string> hits(BaseCustomPhysicsCast cast)
    {
        // Stays null if RayHit is never raised, so Assert.Empty on the result expects the event to
        // fire with zero hits rather than not fire at all.
        List<string> names = null;
        cast.Initialize();
        // When a cast is reused across calls, its earlier handlers stay subscribed, but each
        // writes only into its own captured list, so the returned list belongs to this call.
        cast.RayHit += (sender, e) => names = e.raycastHits2D.Select(h => h.collider.name).ToList();
        cast.Cast();
        return names;
    }

    [Fact]
    public void aRaycastHitsEveryColliderOnTheSegmentInWorldAndLocalMode()
    {
        // The gizmo test shows this origin at (0, 4) and FarPoint at (10, 4), so the ray runs
        // along y 4, and the origin's own collider comes first in the hits.
        CustomPhysicsRaycast2D world = new CustomPhysicsRaycast2D { RayOrigin = find("BoxSample"), RayTarget = find("FarPoint"), LayerMaskList = new List<LayerMask> { defaultLayer } };
        Assert.Equal(new[] { "BoxSample", "TargetDefault" }, hits(world));

        // With IsLocalPosition the target is a child of the origin, and the trunk mask alone lets
        // only TargetTrunk through.
        CustomPhysicsRaycast2D local = new CustomPhysicsRaycast2D { IsLocalPosition = true, RayOrigin = find("CircleSample"), RayTarget = find("CircleSample/CircleTarget"), LayerMaskList = new List<LayerMask> { trunk } };
        Assert.Equal(new[] { "TargetTrunk" }, hits(local));

        // Raised to y 4.8, the target is 0.8 off the ray's line, so only the origin's collider is
        // left.
        find("TargetDefault").transform.position = new Vector3(5, 4.8f, 0);
        Assert.Equal(new[] { "BoxSample" }, hits(world));
        // With FarPoint pulled back to x 3, the segment from 0 to 3 ends before the target at x 5,
        // so the cast stops at its target instead of running on.
        find("FarPoint").transform.position = new Vector3(3, 4, 0);
        find("TargetDefault").transform.position = new Vector3(5, 4, 0);
        Assert.Equal(new[] { "BoxSample" }, hits(world));
    }

    [Fact]
    public void theSweptShapesHitWhatTheirWidthTouches()
    {
        // The same 0.8 offset that a zero-width ray misses must be reached by each shape's width
        // here.
        find("TargetDefault").transform.position = new Vector3(5, 4.8f, 0);
        GameObject origin = find("BoxSample"), target = find("FarPoint");
        List<LayerMask> layers = new List<LayerMask> { defaultLayer };
        CustomPhysicsBoxcast2D box = new CustomPhysicsBoxcast2D { BoxOrigin = origin, BoxTarget = target, BoxSize = new Vector3(1, 1, 0), LayerMaskList = layers };
        CustomPhysicsCirclecast2D circle = new CustomPhysicsCirclecast2D { CircleOrigin = origin, CircleTarget = target, CircleRadius = 0.5f, LayerMaskList = layers };
        CustomPhysicsCapsulecast2D capsule = new CustomPhysicsCapsulecast2D { CapsuleOrigin = origin, CapsuleTarget = target, CapsuleSize = new Vector3(1, 1, 0), LayerMaskList = layers };
        foreach (BaseCustomPhysicsCast cast in new BaseCustomPhysicsCast[] { box, circle, capsule })
        {
            Assert.Equal(new[] { "BoxSample", "TargetDefault" }, hits(cast));
        }
        // A 0.1 radius no longer reaches the raised target, so the hit depends on the swept width
        // and not on the centre line.
        circle.CircleRadius = 0.1f;
        Assert.Equal(new[] { "BoxSample" }, hits(circle));
    }

    [Fact]
    public void aLocalModeCastFromAChildOriginStopsAtItsTarget()
    {
        // The gizmo line asserted below runs from (1.5, 4) to (3.8, 4), so in local mode the cast
        // spans just origin to target, a stretch on which nothing is hit.
        GameObject holder = Scenes.make("Holder", null, 0, 4), origin = Scenes.make("Origin", holder.transform, 1.5f, 4), target = Scenes.make("Target", origin.transform, 3.8f, 4);
        List<LayerMask> layers = new List<LayerMask> { defaultLayer };
        CustomPhysicsBoxcast2D box = new CustomPhysicsBoxcast2D { IsLocalPosition = true, BoxOrigin = origin, BoxTarget = target, BoxSize = new Vector3(1, 1, 0), LayerMaskList = layers };
        foreach (BaseCustomPhysicsCast cast in new BaseCustomPhysicsCast[] {
            new CustomPhysicsRaycast2D { IsLocalPosition = true, RayOrigin = origin, RayTarget = target, LayerMaskList = layers }, box,
            new CustomPhysicsCirclecast2D { IsLocalPosition = true, CircleOrigin = origin, CircleTarget = target, CircleRadius = 0.5f, LayerMaskList = layers },
            new CustomPhysicsCapsulecast2D { IsLocalPosition = true, CapsuleOrigin = origin, CapsuleTarget = target, CapsuleSize = new Vector3(1, 1, 0), LayerMaskList = layers } })
        {
            Assert.Empty(hits(cast));
        }

        box.DrawDebug();
        // StartsWith ignores the colour text that each drawn string ends with.
        Assert.Contains(Gizmos.drawn, d => d.StartsWith("line (1.50, 4.00, 0.00) (3.80, 4.00, 0.00)"));
        Assert.Contains(Gizmos.drawn, d => d.StartsWith("wire cube (3.80, 4.00, 0.00)"));
    }

    [Fact]
    public void aTurnedBoxOrCapsuleHitsWhatOnlyItsCornerReaches()
    {
        // Upright, a 1 by 1 shape reaches 0.5 from its centre line at y 4. Turned 45 degrees, its
        // corner reaches about 0.71, which brings the target at y 5.1 into reach.
        find("TargetDefault").transform.position = new Vector3(5, 5.1f, 0);
        List<LayerMask> layers = new List<LayerMask> { defaultLayer };
        CustomPhysicsBoxcast2D box = new CustomPhysicsBoxcast2D { BoxOrigin = find("BoxSample"), BoxTarget = find("FarPoint"), BoxSize = new Vector3(1, 1, 0), LayerMaskList = layers };
        CustomPhysicsCapsulecast2D capsule = new CustomPhysicsCapsulecast2D { CapsuleOrigin = find("BoxSample"), CapsuleTarget = find("FarPoint"), CapsuleSize = new Vector3(1, 1, 0), LayerMaskList = layers };
        Assert.Equal(new[] { "BoxSample" }, hits(box));
        box.BoxAngle = 45;
        capsule.CapsuleAngle = 45;
        Assert.Equal(new[] { "BoxSample", "TargetDefault" }, hits(box));
        Assert.Equal(new[] { "BoxSample", "TargetDefault" }, hits(capsule));
    }

    [Fact]
    public void layerMasksAreCombinedAndIgnoreLayersInvertsThem()
    {
        // Top at (5, 6) and Bottom at (5, -6) make a vertical ray down x 5. With both masks
        // combined it hits the default and trunk targets in that order.
        GameObject top = Scenes.make("Top", null, 5, 6), bottom = Scenes.make("Bottom", null, 5, -6);
        CustomPhysicsRaycast2D ray = new CustomPhysicsRaycast2D { RayOrigin = top, RayTarget = bottom, LayerMaskList = new List<LayerMask> { defaultLayer, trunk } };
        Assert.Equal(new[] { "TargetDefault", "TargetTrunk" }, hits(ray));
        // IsIgnoreLayers inverts the combined mask, so only the target on neither layer is hit.
        ray.IsIgnoreLayers = true;
        Assert.Equal(new[] { "TargetIgnored" }, hits(ray));
    }

    [Fact]
    public void theSamplesDrawTheirCastsInTheirGizmoColour()
    {
        Sample2DBoxcast sample = get<Sample2DBoxcast>("BoxSample");
        // After one step the box sample redraws its line and end cube in red, while the circle and
        // capsule samples still draw in white.
        sample.CustomBoxcast2DList[0].GizmoColor = new Color(1, 0, 0, 1);
        Host.Step();
        string red = " RGBA(1.00, 0.00, 0.00, 1.00)", white = " RGBA(1.00, 1.00, 1.00, 1.00)";
        Assert.Contains("line (0.00, 4.00, 0.00) (10.00, 4.00, 0.00)" + red, Gizmos.drawn);
        Assert.Contains("wire cube (10.00, 4.00, 0.00) (1.00, 1.00, 0.00)" + red, Gizmos.drawn);
        Assert.Contains("wire sphere (10.00, 0.00, 0.00) 0.5" + white, Gizmos.drawn);
        Assert.Contains(Gizmos.drawn, d => d.StartsWith("wire mesh (10.00, -4.00, 0.00)") && d.EndsWith(white));
    }

    [Fact]
    public void theSamplesLogWhatTheyHitButThemselvesEveryFrame()
    {
        // Three samples logging once per frame over 2 frames give exactly 6 lines. None of them
        // names the sample's own origin collider, even though each cast starts inside it.
        string[] lines = log(() => Host.Step(2)).Split('\n', System.StringSplitOptions.RemoveEmptyEntries);
        Assert.Equal(2, lines.Count(l => l == "box id: TargetDefault"));
        Assert.Equal(2, lines.Count(l => l == "circle id: TargetTrunk"));
        Assert.Equal(2, lines.Count(l => l == "capsule id: TargetPlatform"));
        Assert.Equal(6, lines.Length);
    }
}
