/*
 * Prints measurements of a closed 6 by 4 rectangle path, of a contour pairing it with a triangular
 * hole, of the contour's bounds after a rotation and shift, and of a matrix fitted to three point
 * pairs.
 */
namespace Sydaza.Geometry.Example
{
	using System;
	using System.Globalization;

	public static class Program
	{
		private static Path ClosedPath(params Point[] points)
		{
			var path = new Path { IsClosed = true };
			foreach (var point in points) path.Points.Add(point);
			return path;
		}

		private static string Format(Rect rect)
		{
			// Invariant culture keeps a dot as the decimal separator on any locale.
			return string.Format(CultureInfo.InvariantCulture, "X={0}, Y={1}, Width={2}, Height={3}", rect.X, rect.Y, rect.Width, rect.Height);
		}

		public static void Main()
		{
			var outer = ClosedPath(new Point(0, 0), new Point(6, 0), new Point(6, 4), new Point(0, 4));
			Console.WriteLine("Path: perimeter {0}, area {1}, bounds {2}", outer.CalcPerimeter(), outer.CalcArea(), Format(outer.CalcBounds()));

			var contour = new Contour();
			contour.Parts.Add(outer);
			contour.Parts.Add(ClosedPath(new Point(2, 1), new Point(4, 1), new Point(3, 3)));
			Console.WriteLine("Contour: perimeter {0}, area of the hole {1}, bounds {2}", contour.CalcPerimeter(), contour[1].CalcArea(), Format(contour.CalcBounds()));

			var matrix = Matrix.Identity;
			// Rotation comes first: (0,0) turns to (5,-1) and (6,4) to (1,5), so after the shift
			// the bounds are X=11, Y=-1, Width=4, Height=6.
			matrix.RotateAt(90, new Point(3, 2));
			matrix.Translate(new Point(10, 0));
			Console.WriteLine("Contour turned by 90 degrees about (3,2), moved by (10,0): bounds {0}", Format(contour.Transform(matrix.Transform).CalcBounds()));

			var fitted = Matrix.BuildMatrix(new[] { new Point(0, 0), new Point(1, 0), new Point(0, 1) }, new[] { new Point(1, 1), new Point(3, 1), new Point(1, 4) });
			Console.WriteLine("Matrix fitted to three point pairs: {0}", fitted);
		}
	}
}
