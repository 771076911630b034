/*
 * Checks the affine Matrix type: composing rotations, scales, shifts and skews in call order,
 * agreement of Matrix.Multiply with applying two matrices one after another, mapping one rectangle
 * onto another, and fitting a matrix to pairs of source and target points.
 */
namespace Sydaza.Geometry.Tests
{
	using System;
	using Xunit;

	public class MatrixTests
	{
		private static void AssertNear(Point expected, Point actual)
		{
			Assert.Equal(expected.X, actual.X, 9);
			Assert.Equal(expected.Y, actual.Y, 9);
		}

		[Fact]
		public void ComposesAffineMatrices()
		{
			var rotateAt = Matrix.Identity;
			rotateAt.RotateAt(90, new Point(1, 1));
			AssertNear(new Point(1, 1), rotateAt.Transform(new Point(1, 1)));
			// Rotating 90 degrees about (1,1) turns the offset (1,0) of (2,1) into (0,1), giving
			// (1,2).
			AssertNear(new Point(1, 2), rotateAt.Transform(new Point(2, 1)));

			var m = Matrix.Identity;
			m.Scale(2, 1);
			m.Rotate(90);
			// (1,0) scales to (2,0), then turns to (0,2); the determinant 2 is the scale's 2 times
			// the rotation's 1.
			AssertNear(new Point(0, 2), m.Transform(new Point(1, 0)));
			Assert.Equal(2.0, m.Determinant, 12);

			var prepend = Matrix.Identity;
			prepend.Rotate(90);
			prepend.ScalePrepend(2, 1);
			AssertNear(m.Transform(new Point(3, 5)), prepend.Transform(new Point(3, 5)));

			m.Translate(new Point(1, 1));
			m.Skew(45, 0);
			// The shift takes (0,2) to (1,3), then the 45 degree skew adds tan 45 times y = 3 to
			// x, giving (4,3).
			AssertNear(new Point(4, 3), m.Transform(new Point(1, 0)));
			Assert.False(m.IsIdentity);
			Assert.Equal(new Matrix(1, 2, 3, 4, 5, 6), new Matrix(1, 0, 0, 1, 0, 0) * new Matrix(1, 2, 3, 4, 5, 6));
			Assert.True(new Matrix(1, 0, 0, 1, 0, 0).IsIdentity);
			var set = new Matrix();
			set.M11 = 2;
			set.M21 = 1;
			// A default-constructed matrix is expected to act as identity for entries left
			// untouched: x = 2·1 + 1·3 = 5 while y stays 3.
			AssertNear(new Point(5, 3), set.Transform(new Point(1, 3)));
			var moved = new Matrix();
			moved.Translate(new Point(1, 1));
			moved.M22 = 2;
			AssertNear(new Point(2, 7), moved.Transform(new Point(1, 3)));
			Assert.Equal("{M11=1, M12=2, M21=3, M22=4, OffsetX=5, OffsetY=6}", new Matrix(1, 2, 3, 4, 5, 6).ToString());
		}

		[Fact]
		public void MultiplyShortcutsAgreeWithApplyingInTurn()
		{
			var rotation = Matrix.Identity;
			rotation.Rotate(30);
			var matrices = new[]
			{
				Matrix.Identity, new Matrix(1, 0, 0, 1, 3, -2), new Matrix(2, 0, 0, 0.5, 0, 0),
				new Matrix(-1, 0, 0, 3, 4, 1), rotation,
			};
			var point = new Point(1.5, -2.5);
			foreach (var m1 in matrices)
			{
				foreach (var m2 in matrices)
				{
					// Multiply(m1, m2) must equal applying m1 first, for all 25 ordered pairs.
					AssertNear(m2.Transform(m1.Transform(point)), Matrix.Multiply(m1, m2).Transform(point));
				}
			}
		}

		[Fact]
		public void MapsRectOntoRect()
		{
			var src = new Rect(1, 1, 10, 10);
			foreach (var dst in new[] { new Rect(5, 6, 10, 10), new Rect(1, 1, 20, 40), new Rect(5, 5, 20, 40) })
			{
				var matrix = Matrix.BuildMatrix(src, dst);
				AssertNear(dst.Location, matrix.Transform(src.Location));
				AssertNear(new Point(dst.X + dst.Width, dst.Y + dst.Height), matrix.Transform(new Point(11, 11)));
			}
		}

		[Fact]
		public void FitsPointPairs()
		{
			Assert.True(Matrix.BuildMatrix(new Point[0], new Point[0]).IsIdentity);
			// One pair yields a pure shift by (1,2), so (2,3) goes to (3,5).
			AssertNear(new Point(3, 5), Matrix.BuildMatrix(new[] { new Point(1, 1) }, new[] { new Point(2, 3) }).Transform(new Point(2, 3)));
			AssertNear(new Point(-2, 2), Matrix.BuildMatrix(new[] { new Point(0, 0), new Point(1, 1) }, new[] { new Point(0, 0), new Point(-2, 2) }).Transform(new Point(1, 1)));

			var src = new[] { new Point(0, 0), new Point(1, 0), new Point(0, 1) };
			var dst = new[] { new Point(0, 0), new Point(0, 1), new Point(-1, 0) };
			var turn = Matrix.BuildMatrix(src, dst);
			for (var i = 0; i < 3; i++) AssertNear(dst[i], turn.Transform(src[i]));
			var rotation = Matrix.Identity;
			rotation.Rotate(90);
			// Three pairs fix the linear part exactly, which must match a 90 degree rotation.
			Assert.Equal(new[] { rotation.M11, rotation.M12, rotation.M21, rotation.M22 }, new[] { turn.M11, turn.M12, turn.M21, turn.M22 }, (a, b) => Math.Abs(a - b) < 1e-9);

			src = new[] { new Point(0, 0), new Point(1, 0), new Point(0, 1), new Point(2, 3) };
			dst = Array.ConvertAll(src, p => new Point(2 * p.X + p.Y + 1, -p.X + 3 * p.Y - 2));
			var fit = Matrix.BuildMatrix(src, dst);
			// The fourth pair agrees with the same map, so the fit has to recover its six
			// coefficients.
			Assert.Equal(new[] { 2.0, -1, 1, 3, 1, -2 }, new[] { fit.M11, fit.M12, fit.M21, fit.M22, fit.OffsetX, fit.OffsetY }, (a, b) => Math.Abs(a - b) < 1e-9);

			// Four source points against three targets must be rejected.
			Assert.Throws<ArgumentException>(() => Matrix.BuildMatrix(src, dst.AsSpan(1).ToArray()));
		}
	}
}
