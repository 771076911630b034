/*
 * Checks value types and shapes: point and size arithmetic, segment and rectangle measures, path
 * and contour perimeter, area and bounds, deep copies with equality, and transforms. Several cases
 * build on a 4 by 3 rectangle from Square, closed or open.
 */
namespace Sydaza.Geometry.Tests
{
	using System;
	using Xunit;

	public class ShapeTests
	{
		private static Path Square(bool closed)
		{
			var path = new Path { IsClosed = closed };
			foreach (var point in new[] { new Point(0, 0), new Point(4, 0), new Point(4, 3), new Point(0, 3) }) path.Points.Add(point);
			return path;
		}

		[Fact]
		public void PointArithmetic()
		{
			var a = new Point(3, 4);
			var b = new Point(1, 2);
			Assert.Equal(new Point(4, 6), a + b);
			Assert.Equal(new Point(2, 2), a.Subtract(b));
			Assert.Equal(a.Add(b), a + b);
			// The product of two points is their dot product: 3·1 + 4·2 = 11.
			Assert.Equal(11.0, a * b);
			Assert.Equal(a * b, a.Multiply(b));
			Assert.Equal(5.0, a.Length);
			Assert.Equal(25.0, a.LengthSquared);
			Assert.Equal(Math.Atan2(4, 3), a.Angle);
			Assert.Equal(0.6, a.Normalize().X, 12);
			Assert.Equal(0.8, a.Normalize().Y, 12);
			// Angle comes first, length second: a quarter turn of length 2 has Y = 2.
			Assert.Equal(2.0, Point.FromPolar(Math.PI / 2, 2).Y, 12);
			Assert.True(a == new Point(3, 4));
			Assert.Equal("{X=3, Y=4}", a.ToString());
		}

		[Fact]
		public void SizeArithmeticAndRules()
		{
			var size = new Size(5, 3);
			Assert.Equal(new Size(7, 4), size + new Size(2, 1));
			// Subtraction clamps at zero: 3 - 7 would be negative, so Height becomes 0.
			Assert.True(size.Subtract(new Size(2, 7)) == new Size(3, 0));
			Assert.Equal(size - new Size(1, 1), new Size(4, 2));
			Assert.Equal(size.Add(new Size(1, 1)), new Size(6, 4));
			Assert.Equal(size, size + Size.Empty);
			Assert.True((Size.Empty - size).IsEmpty);
			Assert.Equal("{Width=5, Height=3}", size.ToString());
			size.Width = 2;
			size.Height = 1;
			Assert.Equal(new Size(2, 1), size);

			Assert.Throws<ArgumentException>(() => new Size(-1, 0));
			Assert.Throws<ArgumentException>(() => size.Height = -1);
			var empty = Size.Empty;
			// The empty size refuses any setter.
			Assert.Throws<InvalidOperationException>(() => empty.Width = 1);
		}

		[Fact]
		public void LineSegmentMeasures()
		{
			var segment = new LineSegment(new Point(0, 2), new Point(3, 6));
			Assert.Equal(5.0, segment.Length);
			Assert.Equal(25.0, segment.LengthSquared);
			Assert.Equal(Math.Atan2(4, 3), segment.Angle);
			// 12 is the trapezoid between the segment and the x axis: 3 · (2 + 6) / 2.
			Assert.Equal(12.0, segment.IntegralArea);
			Assert.True(segment == new LineSegment(new Point(0, 2), new Point(3, 6)));
			// Equality depends on direction, so reversed ends differ.
			Assert.False(segment == new LineSegment(new Point(3, 6), new Point(0, 2)));

			var bounds = new LineSegment(new Point(3, -1), new Point(0, 2)).Bounds;
			Assert.Equal(new Point(0, -1), bounds.Location);
			Assert.Equal(new Size(3, 3), bounds.Size);
		}

		[Fact]
		public void RectBuildsAndUnites()
		{
			var rect = new Rect(1, 2, 3, 4);
			Assert.Equal(new Point(1, 2), rect.Location);
			Assert.Equal(new Size(3, 4), rect.Size);
			Assert.True(Rect.Empty.Size.IsEmpty);

			var union = rect.Union(new Rect(new Point(6, 0), new Point(5, 1)));
			// The second rect is (5,0,1,1); union takes x = 1, y = 0, width = max(4,6) - 1 = 5,
			// height = max(6,1) - 0 = 6.
			Assert.Equal(new[] { 1.0, 0, 5, 6 }, new[] { union.X, union.Y, union.Width, union.Height });
			Assert.Equal(rect, Rect.Empty.Union(rect));
			Assert.Equal(rect, rect.Union(Rect.Empty));
			Assert.Throws<ArgumentException>(() => new Rect(0, 0, -1, 1));
		}

		[Fact]
		public void PathMeasures()
		{
			var path = Square(true);
			Assert.Equal(4, path.EdgeCount);
			// The closing edge runs from the last point back to the first.
			Assert.Equal(new LineSegment(new Point(0, 3), new Point(0, 0)), path.GetEdge(3));
			Assert.Equal(new Point(4, 3), path[2]);
			Assert.Equal(14.0, path.CalcPerimeter());
			Assert.Equal(12.0, path.CalcArea());
			var bounds = path.CalcBounds();
			Assert.Equal(new Point(0, 0), bounds.Location);
			Assert.Equal(new Size(4, 3), bounds.Size);
			Assert.Throws<IndexOutOfRangeException>(() => path.GetEdge(4));
			Assert.Throws<IndexOutOfRangeException>(() => path.GetEdge(-1));

			var open = Square(false);
			Assert.Equal(3, open.EdgeCount);
			Assert.Throws<IndexOutOfRangeException>(() => open.GetEdge(3));
			// Without the closing edge the open path sums 4 + 3 + 4 = 11 and encloses no area.
			Assert.Equal(11.0, open.CalcPerimeter());
			Assert.Equal(0.0, open.CalcArea());
			Assert.True(new Path().CalcBounds().Size.IsEmpty);
		}

		[Fact]
		public void ContourMeasures()
		{
			var hole = new Path { IsClosed = true };
			hole.Points.Add(new Point(1, 1));
			hole.Points.Add(new Point(5, 1));
			hole.Points.Add(new Point(1, 2));
			var contour = new Contour();
			contour.Parts.Add(Square(true));
			contour.Parts.Add(hole);
			Assert.Same(hole, contour[1]);
			// Perimeter sums both parts: 14 for the square plus the hole's edges 4, 1 and
			// sqrt(17).
			Assert.Equal(14.0 + 4 + 1 + Math.Sqrt(17), contour.CalcPerimeter(), 12);
			var bounds = contour.CalcBounds();
			Assert.Equal(new Point(0, 0), bounds.Location);
			// The hole reaches x = 5, past the square's right side at 4, widening the bounds to 5.
			Assert.Equal(new Size(5, 3), bounds.Size);
			Assert.True(new Contour().CalcBounds().Size.IsEmpty);
		}

		[Fact]
		public void CopiesAndEquality()
		{
			var contour = new Contour();
			contour.Parts.Add(Square(true));
			var copy = (Contour)contour.Clone();
			Assert.Equal(contour, copy);
			Assert.Equal(contour.GetHashCode(), copy.GetHashCode());
			Assert.Equal(contour[0], (Path)contour[0].Clone());

			copy[0][0] = new Point(9, 9);
			// Clone copies the points as well, so editing the copy leaves the original unchanged.
			Assert.Equal(new Point(0, 0), contour[0][0]);
			Assert.NotEqual(contour, copy);
			// The closed flag takes part in equality.
			Assert.NotEqual(Square(true), Square(false));
		}

		[Fact]
		public void TransformsGeometry()
		{
			var contour = new Contour();
			contour.Parts.Add(Square(true));
			var matrix = Matrix.Identity;
			matrix.Translate(new Point(10, 20));

			// Transform builds a new contour, keeps the path's closed flag and leaves the source
			// untouched.
			var moved = contour.Transform(matrix.Transform);
			Assert.Equal(new Point(14, 23), moved[0][2]);
			Assert.True(moved[0].IsClosed);
			Assert.Equal(new Point(4, 3), contour[0][2]);
			Assert.Equal(moved[0], contour[0].Transform(matrix.Transform));

			var points = new[] { new Point(1, 1), new Point(2, 3) };
			matrix.Transform(points);
			// The array overload rewrites the given points in place.
			Assert.Equal(new[] { new Point(11, 21), new Point(12, 23) }, points);
		}
	}
}
