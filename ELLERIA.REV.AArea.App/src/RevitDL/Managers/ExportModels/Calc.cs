/*
 * Helpers for Revit XYZ points: a middle point taken by position in an ordered list, the XY
 * heading between two points in degrees, and the centre of a point set's XY bounding box.
 * CenterPoint builds two corners and averages them through GetMidPoint, which calls
 * GetMidPointHelper once per coordinate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace ELLERIA.REV.AArea.App.RevitDL.Managers.ExportModels;
public static class Calc
{
    /// <summary>
    /// Picks the middle by list position, not arc length. With 4 points it averages points[1] and
    /// points[2]; with 5 it returns points[2]. An empty list takes the even branch, indexes -1 and
    /// throws.
    /// </summary>
    public static XYZ GetCenterPointOnTheArc(IList<XYZ> points)

    {
        XYZ[] pointsArray = new XYZ[points.Count];
        XYZ center = new XYZ();
        XYZ centerPoint = new XYZ();
        double x = 0;
        double y = 0;
        double z = 0;

        for (int i = 0; i < pointsArray.Length; i++)
        {
            pointsArray[i] = points.ElementAt(i);
        }
        if (pointsArray.Length % 2 == 0)
        {
            int index = pointsArray.Length / 2;
            center = pointsArray[index - 1];
            XYZ center2 = pointsArray[index];

            double cX = center.X;
            double cX2 = center2.X;

            double cY = center.Y;
            double cY2 = center2.Y;

            double cZ = center.Z;
            double cZ2 = center2.Z;

            x = cX + (cX2 - cX) * 0.5;
            y = cY + (cY2 - cY) * 0.5;
            z = cZ + (cZ2 - cZ) * 0.5;
        }
        else
        {
            int index = pointsArray.Length / 2;
            center = pointsArray[index];
            x = center.X;
            y = center.Y;
            z = center.Z;
        }
        centerPoint = new XYZ(x, y, z);
        return centerPoint;

    }

    /// <summary>
    /// Returns the direction from p1 to p2 in the XY plane as degrees in [0, 360), computed in
    /// float precision. For p2 - p1 = (0, -1), Atan2 gives -90, which is shifted to 270.
    /// </summary>
    public static float CalculateAngleBy2Points(XYZ p1, XYZ p2)
    {
        float angleRotation = 0;
        float dx = (float)(p2.X - p1.X);
        angleRotation = (float)(Math.Atan2((float)(p2.Y - p1.Y), dx) * 180 / Math.PI);
        if (angleRotation < 0)
        {
            angleRotation += 360;
        }
        return angleRotation;
    }

    /// <summary>
    /// Returns the centre of the XY bounding box with Z set to 0, not the mean of the points. An
    /// empty list leaves the extremes at MinValue and MaxValue, which sum to 0, so the origin is
    /// returned.
    /// </summary>
    public static XYZ CenterPoint(List<XYZ> points)
    {
        XYZ centroid = new XYZ(0, 0, 0);
        double maxX = double.MinValue;
        double maxY = double.MinValue;
        double minX = double.MaxValue;
        double minY = double.MaxValue;
        foreach (var point in points)
        {
            if (point.X > maxX)
                maxX = point.X;
            if (point.Y > maxY)
                maxY = point.Y;
            if (point.X < minX)
                minX = point.X;
            if (point.Y < minY)
                minY = point.Y;
        }
        return GetMidPoint(new XYZ(maxX, maxY, 0), new XYZ(minX, minY, 0));
    }

    public static XYZ GetMidPoint(XYZ p1, XYZ p2)
    {
        double returnX = GetMidPointHelper(p1.X, p2.X);
        double returnY = GetMidPointHelper(p1.Y, p2.Y);
        double returnZ = GetMidPointHelper(p1.Z, p2.Z);
        return new XYZ(returnX, returnY, returnZ);
    }

    public static double GetMidPointHelper(double num1, double num2)
    {
        double sum = num1 + num2;
        if (sum == 0)
            return 0;
        return sum / 2;
    }
}
