using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using ELLERIA.REV.AArea.App;
using ELLERIA.REV.AArea.App.RevitDL.Helpers;
using ELLERIA.REV.AArea.App.RevitDL.Managers.ExportModels;
using Xunit;

namespace Suite.Tests.Parts
{
    public class AAreaAppTests
    {
        [Theory]
        [InlineData(3, 8, 5)]
        [InlineData(-3, 8, 11)]
        [InlineData(-3, -8, 5)]
        [InlineData(0, -4, 4)]
        public void Distance_IsTheGapOnTheLine(double a, double b, double gap)
        {
            // The gap is the absolute difference, e.g. -3 and 8 give 11; the order of the two
            // values does not matter.
            Assert.Equal(gap, a.Distance(b));
        }

        [Fact]
        public void ViewportDimension_ConvertsFeetToCm()
        {
            // Feet to cm at 30.48 cm per foot: 2 ft gives 60.96 cm, checked to 9 decimal places.
            Assert.Equal(60.96, 2.0.RvtViewportDim2Cm(), 9);
        }

        [Fact]
        public void CenterPoint_IsTheMiddleOfTheXYBox_OriginWhenEmpty()
        {
            // The middle of the XY bounds: x spans 1 to 5, giving 3; y spans 2 to 8, giving 5; z
            // is dropped to 0.
            XYZ c = Calc.CenterPoint(new List<XYZ> { new XYZ(1, 8, 4), new XYZ(5, 2, 9), new XYZ(2, 3, 1) });
            Assert.True(c.IsAlmostEqualTo(new XYZ(3, 5, 0)));
            Assert.True(Calc.CenterPoint(new List<XYZ>()).IsAlmostEqualTo(XYZ.Zero));
        }

        [Fact]
        public void CenterPointOnTheArc_TakesTheMiddlePoint_OrTheMidpointOfTheTwoMiddleOnes()
        {
            // Points (i, i², 1) for i from 0 to 4. With 5 points the middle one is (2,4,1). With 4
            // points it is the midpoint of (1,1,1) and (2,4,1), which is (1.5,2.5,1).
            var points = Enumerable.Range(0, 5).Select(i => new XYZ(i, i * i, 1)).ToList();
            Assert.True(Calc.GetCenterPointOnTheArc(points).IsAlmostEqualTo(new XYZ(2, 4, 1)));
            Assert.True(Calc.GetCenterPointOnTheArc(points.Take(4).ToList()).IsAlmostEqualTo(new XYZ(1.5, 2.5, 1)));
        }

        [Theory]
        [InlineData(1, 1, 45)]
        [InlineData(-1, 0, 180)]
        [InlineData(0, -1, 270)]
        public void AngleBy2Points_IsInDegreesFrom0To360(double x, double y, float angle)
        {
            // z is ignored. Angles run counterclockwise from +x and stay in the range 0 to 360, so
            // straight down is 270, not -90.
            Assert.Equal(angle, Calc.CalculateAngleBy2Points(new XYZ(1, 1, 0), new XYZ(1 + x, 1 + y, 5)), 3);
        }

        [Theory]
        [InlineData(2, 1, true)]
        [InlineData(3.5, 3.5, true)]
        [InlineData(1, 3, false)]
        [InlineData(5, 1, false)]
        public void PolygonContains_FindsPointsInsideAnLShape_InBothWindings(double x, double y, bool inside)
        {
            // An L shape with a notch over x 0–2 and y 2–4: (1,3) lies in the notch and (5,1) lies
            // outside; z is ignored.
            var corners = new[] { new XYZ(0, 0, 0), new XYZ(4, 0, 0), new XYZ(4, 4, 0), new XYZ(2, 4, 0), new XYZ(2, 2, 0), new XYZ(0, 2, 0) };
            var ccw = corners.Select((p, i) => new BoundarySegment(Line.CreateBound(p, corners[(i + 1) % corners.Length]))).ToList();
            var cw = corners.Reverse().ToArray();
            var cwSegments = cw.Select((p, i) => new BoundarySegment(Line.CreateBound(p, cw[(i + 1) % cw.Length]))).ToList();
            Assert.Equal(inside, PointInPoly.PolygonContains(ccw, new XYZ(x, y, 7)));
            Assert.Equal(inside, PointInPoly.PolygonContains(cwSegments, new XYZ(x, y, 7)));
        }

        [Fact]
        public void SharedParamsFile_IsCreatedWhenNoneIsSet_AndGroupsAreMadeOnce()
        {
            string path = RvtParamHelperCommon.GetDefaultLocation();
            // With no file present, the creation path is the one exercised.
            File.Delete(path);
            var doc = new Document();

            DefinitionFile file = doc.GetOrCreateSharedParamsFile();
            Assert.Equal(path, doc.Application.SharedParametersFilename);
            file.GetOrCreateSharedParamsGroup("AArea");
            Assert.Equal("AArea", doc.GetOrCreateSharedParamsFile().GetOrCreateSharedParamsGroup("AArea").Name);
            // Asking for the group twice still writes one GROUP line.
            Assert.Single(File.ReadAllLines(path), l => l.StartsWith("GROUP\t"));
        }

        [Fact]
        public void SharedParamsFile_KeepsTheUsersFile_AndAMissingOneFailsOnTheGroup()
        {
            var doc = new Document();
            doc.Application.SharedParametersFilename = Path.Combine(Path.GetTempPath(), "no-such-dir", "params.txt");
            DefinitionFile file = doc.GetOrCreateSharedParamsFile();
            // A file in a folder that does not exist gives null, and the user's path is kept
            // rather than replaced.
            Assert.Null(file);
            Assert.EndsWith("params.txt", doc.Application.SharedParametersFilename);
            // The group call on that null file throws a plain Exception rather than a
            // NullReferenceException.
            var ex = Assert.Throws<System.Exception>(() => file.GetOrCreateSharedParamsGroup("AArea"));
            Assert.StartsWith("Error creating or retrieving Definition Group", ex.Message);
        }
    }
}
