// Stand-in of the host program (Revit) API: curves and the boundary segments of rooms and areas.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public abstract class Curve
    {
        public abstract XYZ GetEndPoint(int index);

        /// <summary>Points along the curve, from its start to its end.</summary>
        public abstract IList<XYZ> Tessellate();
    }

    public class Line : Curve
    {
        private readonly XYZ _start;
        private readonly XYZ _end;

        private Line(XYZ start, XYZ end)
        {
            _start = start;
            _end = end;
        }

        public static Line CreateBound(XYZ endpoint1, XYZ endpoint2)
        {
            if (endpoint1.IsAlmostEqualTo(endpoint2))
                throw new Exceptions.ArgumentException("The points are too close.");
            return new Line(endpoint1, endpoint2);
        }

        public override XYZ GetEndPoint(int index) => index == 0 ? _start : _end;

        public override IList<XYZ> Tessellate() => new List<XYZ> { _start, _end };
    }

    public class BoundarySegment
    {
        private readonly Curve _curve;

        /// <summary>Stand-in only: the host makes the segments of a room's or area's boundary.</summary>
        public BoundarySegment(Curve curve, ElementId elementId = null)
        {
            _curve = curve;
            ElementId = elementId ?? ElementId.InvalidElementId;
        }

        public ElementId ElementId { get; }

        public Curve GetCurve() => _curve;
    }
}
