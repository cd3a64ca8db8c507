/*
 * Moves, scales and rotates this object between two reference transforms, either in a straight
 * line or along a cubic Bezier curve, driven by the AbsTween base. Each frame doUpdate turns the
 * time percent into a curve input according to reverseType and passes it to setInterval.
 * setInterval reads the two transforms and writes the result through SetTransform. For curved
 * paths, begin and calculate cache both end positions and two control points in fromV3, toV3,
 * BezierPoint1 and BezierPoint2, and setInterval refreshes them when either end moves. The random
 * angle is drawn once per begin, so a Random curve keeps its shape for the whole run.
 */
using UnityEngine;
public class CTweenTransform : AbsTween
{
    public Transform fromT;
    public Transform toT;

    /// <summary>
    /// Rotation in degrees about the path, used only by the Random curve; set in begin and read by
    /// calculate.
    /// </summary>
    [HideInInspector]
    public float angle;


    public override void doUpdate(float percent)
    {

        switch (reverseType)
        {
            case ReverseType.No_Reverse:
                setInterval(InterValue(Tmp, percent), percent);
                break;
            case ReverseType.Mirror_Reverse:
            case ReverseType.Mirror_Reverse_TwoFuction:
                // Rises then falls: percent 0 gives 0, 0.25 gives 0.5, 0.5 gives 1 and 1 gives 0
                // again, so the object goes out and back along the same forward path.
                setInterval(InterValue(Tmp, 1 - 2 * Mathf.Abs(0.5f - percent)), percent);
                break;
            case ReverseType.Target_Reverse:
            case ReverseType.Target_Reverse_TwoFuction:
                // Each half of the time runs the curve input from 0 to 1, so percent 0.75 gives
                // 0.5; setInterval swaps the ends for the second half.
                float value = 0;
                if (percent > 0.5f)
                {
                    value = 2 * (percent - 0.5f);
                }
                else
                {
                    value = 2 * percent;
                }
                setInterval(InterValue(Tmp, value), percent);
                break;
        }
        // Past the halfway point Tmp becomes tweenFunctionReverse; because this runs after
        // setInterval, the frame that first crosses 0.5 still uses the previous function.
        if (reverseType == ReverseType.Mirror_Reverse_TwoFuction || reverseType == ReverseType.Target_Reverse_TwoFuction)
        {
            if (percent > 0.5f)
            {
                Tmp = tweenFunctionReverse;
            }

        }
    }


    public override void begin()
    {
        base.begin();
        // Drawn before calculate so the control points use this run's angle.
        angle = UnityEngine.Random.Range(0.0f, 360.0f);
        calculate();
    }

    void calculate()
    {

        fromV3 = fromT.position;
        toV3 = toT.position;
        if (bezierLineType == BezierLineType.Plane)
        {
            // The offset is perpendicular to both BezierUp and the path: with BezierUp (0,1,0),
            // from (0,0,0), to (10,0,0) and the Reset defaults it is (0,0,-1), giving control
            // points (4,0,-4) and (6,0,-4). If BezierUp lies along the path, the cross product is
            // zero and both points fall on the straight line.
            Vector3 vCross = Vector3.Cross(BezierUp, toV3 - fromV3);
            vCross.Normalize();
            BezierPoint1 = Vector3.Lerp(fromV3, toV3, BezierLength1) + vCross * BezierRadius1;
            BezierPoint2 = Vector3.Lerp(fromV3, toV3, BezierLength2) + vCross * BezierRadius2;
        }
        else if (bezierLineType == BezierLineType.Random)
        {
            Vector3 path = toV3 - fromV3;
            // Vector3.up turned by angle about the path; the two control points are pushed to
            // opposite sides, so the curve bends one way and then the other.
            Vector3 v3 = Quaternion.AngleAxis(angle, path) * Vector3.up;
            BezierPoint1 = Vector3.Lerp(fromV3, toV3, BezierLength1) + v3 * BezierRadius1;
            BezierPoint2 = Vector3.Lerp(fromV3, toV3, BezierLength2) - v3 * BezierRadius2;
        }
    }

    /// <summary>
    /// Unity calls Reset when the component is added or reset in the inspector, so these become the
    /// starting values.
    /// </summary>
    void Reset()
    {
        easePower = 2;
        duration = 1;
        delay = 0;
        elasticRadius = 0.3f;

        BezierLength1 = 0.4f;
        BezierLength2 = 0.6f;

        BezierRadius1 = 4f;
        BezierRadius2 = 4f;

        dampLog = 2f; //阻尼系数
    }

    void SetTransform(Vector3 position, Vector3 scale, Quaternion q)
    {
        // Scale is always written as local scale; position and rotation go to world or local space
        // according to isWorldTransform.
        this.gameObject.transform.localScale = scale;
        if (isWorldTransform)
        {
            this.gameObject.transform.position = position;
            this.gameObject.transform.rotation = q;
        }
        else
        {
            this.gameObject.transform.localPosition = position;
            this.gameObject.transform.localRotation = q;
        }
    }



    public override void setInterval(float p, float timePercent)
    {
        if (bezierLineType == BezierLineType.Linear)
        {
            switch (reverseType)
            {
                case ReverseType.No_Reverse:
                case ReverseType.Mirror_Reverse:
                case ReverseType.Mirror_Reverse_TwoFuction:
                    // Linear mode reads both transforms on every call, so moving ends are followed
                    // without any cache.
                    SetTransform(Lerp(fromT.position, toT.position, p), Lerp(fromT.localScale, toT.localScale, p), SLerp(fromT.rotation, toT.rotation, p));
                    break;
                case ReverseType.Target_Reverse:
                case ReverseType.Target_Reverse_TwoFuction:
                    // Second half of Target_Reverse: the ends are swapped, so p rising from 0 to 1
                    // brings the object back to fromT.
                    if (timePercent > 0.5f)
                    {
                        SetTransform(Lerp(toT.position, fromT.position, p), Lerp(toT.localScale, fromT.localScale, p), SLerp(toT.rotation, fromT.rotation, p));

                    }
                    else
                    {
                        SetTransform(Lerp(fromT.position, toT.position, p), Lerp(fromT.localScale, toT.localScale, p), SLerp(fromT.rotation, toT.rotation, p));
                    }
                    break;
            }
        }
        else
        {
            // Cached ends are refreshed only when one has moved more than 0.1 as measured by size;
            // this also redraws the control points.
            if (size(fromT.position - fromV3) > 0.1f || size(toT.position - toV3) > 0.1f)
            {
                calculate();
            }
            switch (reverseType)
            {
                case ReverseType.No_Reverse:
                case ReverseType.Mirror_Reverse:
                case ReverseType.Mirror_Reverse_TwoFuction:

                    float t = p;
                    float tt = p * p;
                    float ut = (1 - p) * (1 - p);

                    // Cubic Bezier (1-p)^3 P0 + 3(1-p)^2 p P1 + 3(1-p) p^2 P2 + p^3 P3: p 0 gives
                    // fromV3 and p 1 gives toV3. Scale and rotation still interpolate directly
                    // between the transforms.
                    SetTransform(ut * (1 - p) * fromV3 + 3 * ut * t * BezierPoint1 + 3 * tt * (1 - p) * BezierPoint2 + tt * p * toV3, Lerp(fromT.localScale, toT.localScale, p), SLerp(fromT.rotation, toT.rotation, p));
                    break;
                case ReverseType.Target_Reverse:
                case ReverseType.Target_Reverse_TwoFuction:
                    if (timePercent > 0.5f)
                    {
                        t = p;
                        tt = p * p;
                        ut = (1 - p) * (1 - p);
                        // Same curve with the point order reversed, so the return trip retraces
                        // the outward path from toV3 back to fromV3.
                        SetTransform(ut * (1 - p) * toV3 + 3 * ut * t * BezierPoint2 + 3 * tt * (1 - p) * BezierPoint1 + tt * p * fromV3, Lerp(toT.localScale, fromT.localScale, p), SLerp(toT.rotation, fromT.rotation, p));
                    }
                    else
                    {
                        t = p;
                        tt = p * p;
                        ut = (1 - p) * (1 - p);
                        SetTransform(ut * (1 - p) * fromV3 + 3 * ut * t * BezierPoint1 + 3 * tt * (1 - p) * BezierPoint2 + tt * p * toV3, Lerp(fromT.localScale, toT.localScale, p), SLerp(fromT.rotation, toT.rotation, p));
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// Sum of the absolute components; (0.05, 0.03, 0.03) gives 0.11, which is enough to trigger a
    /// recompute.
    /// </summary>
    public float size(Vector3 v)
    {
        return Mathf.Abs(v.x) + Mathf.Abs(v.y) + Mathf.Abs(v.z);
    }


}
