/*
 * Tests whether a point lies inside a closed boundary by winding count in the XY plane. The public
 * overload flattens each segment's tessellated curve into UV vertices. It then walks the vertices
 * in order, tracks which quadrant around the point each vertex falls in, and sums the signed
 * quadrant changes; one full turn totals 4 or -4.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace ELLERIA.REV.AArea.App.RevitDL.Managers.ExportModels;

public class PointInPoly
{
    private static int GetQuadrant(UV vertex, UV p)
    {
        if (vertex.U > p.U)
        {
            if (vertex.V > p.V)
                return 0; // Quadrant I, versus p
            else
                return 3; // Quadrant IV
        }
        else
        {
            if (vertex.V > p.V)
                return 1; // Quadrant II
            else
                return 2; // Quadrant III
        }
    }

    /// <summary>
    /// Called only for edges that skip a quadrant, whose ends lie on opposite sides of y, so p.V -
    /// q.V is never zero.
    /// </summary>
    private static double X_intercept(UV p, UV q, double y)
    {
        return q.U -
          (q.V - y) * ((p.U - q.U) / (p.V - q.V));
    }

    private static void AdjustDelta(ref int delta, UV vertex, UV next_vertex, UV p)
    {
        switch (delta)
        {
            case 3: delta = -1; break;
            case -3: delta = 1; break;

            case -2:
            case 2:
                {
                    double x = X_intercept(vertex, next_vertex, p.V);
                    if (x > p.U)
                        delta = -delta;
                }
                break;
        }
    }
    public static bool PolygonContains(IList<BoundarySegment> polygon, XYZ point)
    {
        IList<UV> polygon2 = new List<UV>();
        UV new2DPoint = new UV(point.X, point.Y);
        foreach(BoundarySegment seg in polygon)
        {
            foreach(XYZ pt in seg.GetCurve().Tessellate())
            {
                polygon2.Add(new UV(pt.X, pt.Y));
            }
        }
        return PolygonContains(polygon2, new2DPoint);
    }

    /// <summary>
    /// An empty list throws at polygon[0]. Repeated vertices where segments meet add 0, and a
    /// boundary wound twice totals 8, which reads as outside.
    /// </summary>
    private static bool PolygonContains(IList<UV> polygon, UV point)
    {
        int current_quadrant = GetQuadrant(polygon[0], point);
        int total_winding_adjustment = 0;

        int n = polygon.Count;
        for (int i = 0; i < n; ++i)
        {
            UV vertex = polygon[i];

            // Picturing the Jordan curve, at this point we are
            // traveling in a direction counterclockwise along the
            // top of the curve

            UV next_vertex = polygon[(i + 1 < n) ? i + 1 : 0];
            int next_quadrant = GetQuadrant(next_vertex, point);

            int delta = next_quadrant - current_quadrant;

            AdjustDelta(ref delta, vertex, next_vertex, point);

            total_winding_adjustment += delta;
            current_quadrant = next_quadrant;
        }

        // winding number is -4 (CCW) or 4 (CW)
        return total_winding_adjustment == 4 || total_winding_adjustment == -4;
    }
}
