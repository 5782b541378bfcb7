/*
 * Static helpers for colors, percentages, signed angles around an axis, point, line and circle
 * geometry on the y = 0 plane, time strings, and scaling between screen pixels and a UI space 640
 * units high.
 */
using System;
using System.Collections;
using UnityEngine;

public class UsefulMath
{
	/// <summary>
	/// Channels are given in 0-255, so (255, 128, 0) gives (1, about 0.502, 0, 1).
	/// </summary>
	public static Color color256(float r, float g, float b, float a = 255)
	{
		return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
	}
	
	public static Color getColorByFactor(Color pOriginalColor, float pRatio)
	{
		return Color.black;
	}

    //计算整数百分比
    public static int countPercent(double num, double totalNum)
    {
        // A negative num or a total of zero or less yields 0. The result is truncated, so 1 of 3
        // gives 33.
        if (totalNum <= 0 || num < 0)
        {
            return 0;
        }
        return (int)(num / totalNum * 100);
    }

    //计算带小数的百分比
    public static float countPercentFloat(double num, double totalNum)
    {
        if (totalNum <= 0 || num < 0)
        {
            return 0.0f;
        }
        // Same guards without truncation, so 1 of 3 gives about 33.33.
        return (float)(num / totalNum * 100.0f);
    }

    //求夹角,从v1到v2(带正负)
    public static float angleAroundAxis(Vector3 v1, Vector3 v2, Vector3 axis)
    {
        //从v1转到v2是顺时针还是逆时针
        v1 -= Vector3.Project(v1, axis);
        v2 -= Vector3.Project(v2, axis);

        // Both vectors lose their components along the axis and the unsigned angle between them is
        // taken. The sign comes from whether their cross product points along the axis, so (1,0,0)
        // to (0,0,1) around up gives -90.
        float angle = Vector3.Angle(v1, v2);
        return angle * (Vector3.Dot(axis, Vector3.Cross(v1, v2)) > 0 ? 1 : -1);
    }

    //求射线和面的焦点
    public static Vector3 PlaneRayIntersection(Plane plane, Ray ray)
    {
        float dist;
        plane.Raycast(ray, out dist);
        return ray.GetPoint(dist);
    }

    //根据屏幕上一点，找到平面上的点
    public static Vector3 ScreenPointToWorldPointOnPlane(Vector3 screenPoint, Plane plane, Camera camera)
    {
        // Set up a ray corresponding to the screen position
        Ray ray = camera.ScreenPointToRay(screenPoint);

        // Find out where the ray intersects the plane
        return PlaneRayIntersection(plane, ray);
    }


    //角度范围调整
    public static float ClampAngle(float angle, float min, float max)
    {
        // The angle wraps only once by 360 before clamping, so -400 becomes -40.
        if (angle < -360F)
            angle += 360F;
        if (angle > 360F)
            angle -= 360F;
        return Mathf.Clamp(angle, min, max);
    }

    //计算点到线段（线段的y是0）的距离
    public static float distanceFromPointToLine(Vector3 point, Vector3 lineStart, Vector3 lineEnd)
    {
        // Multiplies the distance from lineEnd to the point by the sine of the angle between the
        // point's offset and the segment direction, which gives the distance to the infinite line.
        // With start at the origin, end (10,0,0) and point (13,0,4), that is 5 times 0.8 = 4.
        Vector3 v1 = point - lineEnd;
        Vector3 v2 = lineEnd - lineStart;
        float angle = Mathf.Abs(angleAroundAxis(v1, v2, Vector3.up));
        float dis = Vector3.Distance(lineEnd, point);
        float distance = dis * Mathf.Sin(angle * Mathf.PI / 180);

        return Mathf.Abs(distance);
    }

    /// <summary>
    /// Same calculation, but it also returns the angle in degrees and logs the distance and angle.
    /// </summary>
    public static float distanceFromPointToLine(Vector3 point, Vector3 lineStart, Vector3 lineEnd, out float angle)
    {
        Vector3 v1 = point - lineEnd;
        Vector3 v2 = lineEnd - lineStart;
        angle = Mathf.Abs(angleAroundAxis(v1, v2, Vector3.up));
        float dis = Vector3.Distance(lineEnd, point);
        Debugger.print("distance::" + dis + "angle::" + angle);
        float distance = dis * Mathf.Sin(angle * Mathf.PI / 180);

        return Mathf.Abs(distance);
    }

    //计算直线和圆的交点
    public static Vector3 intersectionOfLineAndCircle(Vector3 p1, Vector3 p2, Vector3 center, float radius)
    {
        // Works on the y = 0 plane. Returns p2 if the radius is negative, the center is not ahead
        // of p1 toward p2, the line passes outside the circle, or the entry point lies beyond p2.
        // Otherwise it returns where the path from p1 first meets the circle; with p1 at the
        // origin, p2 (10,0,0), center (6,0,0) and radius 2 it returns (4,0,0).
        p1.y = 0;
        p2.y = 0;
        center.y = 0;

        if (radius < 0)
        {
            return p2;
        }

        Vector3 v1 = p2 - p1;
        Vector3 v2 = center - p1;
        if (Vector3.Dot(v1, v2) <= 0)//在圈圈后
        {
            return p2;
        }
        Vector3 projection = Vector3.Project(v2, v1);
        Vector3 dv = v2 - projection;


        if (dv.magnitude >= radius)
        {
            return p2;
        }

        float distance = Mathf.Sqrt(radius * radius - dv.sqrMagnitude);

        Vector3 move = projection * (1 - distance / projection.magnitude);

        if (move.magnitude > v1.magnitude)
        {
            return p2;
        }

        Vector3 pf = p1 + move;

        return pf;
    }

    public static bool intersectionOfPointAndCircle(Vector3 p1, Vector3 center, float radius, out Vector3 pf)
    {
        //将所有点的y抹平为0；
        p1.y = 0;
        center.y = 0;

        // A point inside the circle is pushed out to the circumference, so (3,0,0) with the center
        // at the origin and radius 5 gives (5,0,0) and true. A point exactly at the center gives
        // the center, because a zero vector normalizes to zero.
        if (Vector3.Distance(p1, center) >= radius)
        {
            pf = p1;
            return false;
        }


        Vector3 tDirectionNormalized = (p1 - center).normalized;
        pf = center + tDirectionNormalized * radius;


        return true;
    }

    public static void printVec3(ArrayList ary)
    {
        Debugger.print("ArrayListCount = " + ary.Count);

        string str = "dev:";
        for (int i = 0; i < ary.Count; i++)
        {
            Vector3 temp = (Vector3)ary[i];
            str = str + "   " + "x=" + temp.x + "y=" + temp.z;
        }
        Debugger.print(str);
    }

    public static void printVec2(ArrayList ary)
    {
        Debugger.print("ArrayListCount = " + ary.Count);

        string str = "dv:";
        for (int i = 0; i < ary.Count; i++)
        {
            Vector2 temp = (Vector2)ary[i];
            str = str + "   " + "x=" + temp.x + "y=" + temp.y;
        }
        Debugger.print(str);
    }


    /// <summary>
    /// Unsigned turn in degrees at p1 between the directions p0 to p1 and p1 to p2, measured around
    /// up; a straight path gives 0.
    /// </summary>
    public static float CalcArgF(Vector3 p0, Vector3 p1, Vector3 p2)
    {
        Vector3 dir1 = (p1 - p0).normalized;
        Vector3 dir2 = (p2 - p1).normalized;
        return Mathf.Abs(angleAroundAxis(dir1, dir2, Vector3.up));
    }

    public static string byteToHexStr(byte[] bytes){
        string returnStr = string.Empty;
        if (bytes != null)
        {
            for (int i = 0; i < bytes.Length; i++)
            {
                // Each byte becomes two uppercase hex digits, so {0x0A, 0xFF} gives "0AFF"; null
                // gives an empty string.
                returnStr += bytes[i].ToString("X2");
            }
        }
        return returnStr;
    }

	//转化毫秒为00:00:00的格式
    public static string getTime(long t)
    {
        // 3,723,000 ms gives 01:02:03; hours do not wrap.
        long h = t / (3600 * 1000);
        long m = (t - h * 3600 * 1000) / 60000;
        long s = (t - h * 3600 * 1000 - m * 60000) / 1000;

        return string.Format("{0:00}:{1:00}:{2:00}", h, m, s);
    }

	//转化毫秒为00:00的格式
    public static string getMinuteTime(long t)
    {
        // 125,000 ms gives 02:05; minutes keep counting past 59.
        long m = t / 60000;
        long s = (t - m * 60000) / 1000;

        return string.Format("{0:00}:{1:00}", m, s);
    }

    //重新计算在屏幕上的绝对位置
	public static Vector3 recountOnScreen(Vector3 pOldPos)
	{
		Vector3 tNewPos = Vector3.zero;

        // The scale is 640 times 1/Screen.height, clamped between 1.5/Screen.width and
        // 3/Screen.width. On 1136x640 it is 1; on 1024x768 the clamp raises it to 0.9375. z is
        // dropped.
        float tRatioCap = UsefulMath.getRealHeight() * Mathf.Clamp(1f / Screen.height, 1.5f / Screen.width, 3f / Screen.width);

		tNewPos.x = pOldPos.x * tRatioCap;
		tNewPos.y = pOldPos.y * tRatioCap;

		return tNewPos;
	}
	
	public static float getRealHeight()
	{
		return 640f;
	}
	
	public static float getRealWidth()
	{
        // Screen width scaled by the same factor, so 1136x640 gives 1136 and 1024x768 gives 960.
        float tScreenHeiCap = UsefulMath.getRealHeight() * Mathf.Clamp(1f / Screen.height, 1.5f / Screen.width, 3f / Screen.width);
        float tScreenWidCap = Screen.width * tScreenHeiCap;

        return tScreenWidCap;
	}
}
