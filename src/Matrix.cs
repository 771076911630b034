/*
 * Represents a 2D affine transform in row-vector form, where a point maps to (x·M11 + y·M21 +
 * OffsetX, x·M12 + y·M22 + OffsetY). A private type flag lets Transform, Multiply and Determinant
 * skip work for identity, translation, axis scaling or both of the last two. Every change to the
 * fields has to keep that flag consistent with them. Multiply applies its left operand first, so
 * Append adds a step after the existing transform and Prepend adds one before it.
 */
namespace Sydaza.Geometry
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;

	///<summary>Матрица преобразования</summary>
	[Serializable()]
	public struct Matrix : IEquatable<Matrix>
	{
		private double _m11;
		private double _m12;

		private double _m21;
		private double _m22;

		private double _offsetX;
		private double _offsetY;

		/// <summary>
		/// Identity is 0, so a default(Matrix) with all-zero fields still reads and transforms as
		/// the identity through the getters, and a setter first fills in the identity values.
		/// </summary>
		private MatrixType _type;
		/// <summary>
		/// Its fields are 1, 0, 0, 1, 0, 0 with the Identity flag; Identity returns it, and
		/// BuildMatrix returns it for empty point lists.
		/// </summary>
		private static readonly Matrix _identity;

		///<summary>m11</summary>
		public double M11
		{
			get
			{
				if (_type == MatrixType.Identity)
				{
					return 1.0;
				}
				return _m11;
			}
			set
			{
				// Example: on default(Matrix), setting M11 = 2 first copies the identity so M22
				// reads 1 rather than 0, then adds Scaling; the result scales x by 2 and leaves y
				// alone.
				if (_type == MatrixType.Identity) this = _identity;
				_m11 = value;
				// An Unknown matrix stays Unknown because its off-diagonal terms still matter; any
				// other flag gains Scaling, even when the new value is 1.
				if (_type != MatrixType.Unknown)
				{
					_type |= MatrixType.Scaling;
				}
			}
		}

		///<summary>m12</summary>
		public double M12
		{
			get
			{
				if (_type == MatrixType.Identity)
				{
					return 0.0;
				}
				return _m12;
			}
			set
			{
				if (_type == MatrixType.Identity) this = _identity;
				_m12 = value;
				// Any write here forces the general formula in Transform, Multiply and
				// Determinant, even when the value written is 0.
				_type = MatrixType.Unknown;
			}
		}

		///<summary>m21</summary>
		public double M21
		{
			get
			{
				if (_type == MatrixType.Identity)
				{
					return 0.0;
				}
				return _m21;
			}
			set
			{
				if (_type == MatrixType.Identity) this = _identity;
				_m21 = value;
				_type = MatrixType.Unknown;
			}
		}

		///<summary>m22</summary>
		public double M22
		{
			get
			{
				if (_type == MatrixType.Identity)
				{
					return 1.0;
				}
				return _m22;
			}
			set
			{
				if (_type == MatrixType.Identity) this = _identity;
				_m22 = value;
				if (_type != MatrixType.Unknown)
				{
					_type |= MatrixType.Scaling;
				}
			}
		}

		///<summary>dx</summary>
		public double OffsetX
		{
			get
			{
				if (_type == MatrixType.Identity)
				{
					return 0.0;
				}
				return _offsetX;
			}
			set
			{
				if (_type == MatrixType.Identity) this = _identity;
				_offsetX = value;
				if (_type != MatrixType.Unknown)
				{
					_type |= MatrixType.Translation;
				}
			}
		}

		///<summary>dy</summary>
		public double OffsetY
		{
			get
			{
				if (_type == MatrixType.Identity)
				{
					return 0.0;
				}
				return _offsetY;
			}
			set
			{
				if (_type == MatrixType.Identity) this = _identity;
				_offsetY = value;
				if (_type != MatrixType.Unknown)
				{
					_type |= MatrixType.Translation;
				}
			}
		}

		///<summary>Является ли данная матрица единичной</summary>
		public bool IsIdentity
		{
			get
			{
				if (_type == MatrixType.Identity)
				{
					return true;
				}
				// A matrix without the Identity flag can still hold identity values, for example
				// after M11 is set back to 1, so the fields are compared one by one.
				return (_m11 == 1.0 &&
						_m12 == 0.0 &&
						_m21 == 0.0 &&
						_m22 == 1.0 &&
						_offsetX == 0.0 &&
						_offsetY == 0.0);
			}
		}

		/// <summary>
		/// Scaling | Translation (3) means axis scaling followed by an offset; Unknown is only ever
		/// assigned alone and marks a matrix whose off-diagonal terms must be used.
		/// </summary>
		[Flags()]
		private enum MatrixType
		{
			Identity = 0,
			Translation = 1,
			Scaling = 2,
			Unknown = 4
		}

		///<summary>Определитель (не больше нуля, если матрица содержит отражение/симметрию)</summary>
		public double Determinant
		{
			get
			{
				// With pure translation the 2x2 part is the identity, so the determinant is 1;
				// with axis scaling only M11·M22 remains, e.g. scales 2 and -3 give -6.
				switch (_type)
				{
					case MatrixType.Identity:
					case MatrixType.Translation:
						return 1.0;
					case MatrixType.Scaling | MatrixType.Translation:
					case MatrixType.Scaling:
						return _m11 * _m22;
				}
				return _m11 * _m22 - _m12 * _m21;
			}
		}

		public static Matrix Identity
		{
			get { return _identity; }
		}

		static Matrix()
		{
			// The constructor runs DeriveMatrixType on 1, 0, 0, 1, 0, 0, which sets the Identity
			// flag.
			_identity = new Matrix(1, 0, 0, 1, 0, 0);
		}

		///<summary>Создает матрицу</summary>
		public Matrix(double m11, double m12, double m21, double m22, double offsetX, double offsetY)
		{
			_m11 = m11;
			_m12 = m12;
			_m21 = m21;
			_m22 = m22;
			_offsetX = offsetX;
			_offsetY = offsetY;
			// A struct constructor must assign every field before it can call a method on this;
			// DeriveMatrixType then overwrites this value.
			_type = MatrixType.Identity;
			DeriveMatrixType();
		}

		///<summary>Строит матрицу преобразования одного прямоугольника в другой</summary>
		public static Matrix BuildMatrix(Rect srcRect, Rect dstRect)
		{
			// Equal sizes need only a shift of the location, e.g. (0,0,4,4) to (3,1,4,4)
			// translates by (3,1).
			if (srcRect.Size == dstRect.Size)
			{
				return CreateTranslation(dstRect.Location - srcRect.Location);
			}

			var scaleX = dstRect.Width / srcRect.Width;
			var scaleY = dstRect.Height / srcRect.Height;

			if (srcRect.Location == dstRect.Location)
			{
				return CreateScaling(scaleX, scaleY, srcRect.Location);
			}

			var matrix = new Matrix();
			// The offsets put the source corner on the destination corner: (0,0,10,10) to
			// (5,5,20,40) gives scales 2 and 4 with offsets 5 and 5, and (10,10) maps to (25,45).
			matrix.SetMatrix(scaleX, 0, 0, scaleY, dstRect.X - srcRect.X * scaleX, dstRect.Y - srcRect.Y * scaleY, MatrixType.Translation | MatrixType.Scaling);
			return matrix;
		}

		///<summary>Строит матрицу афинного преобразования по каким либо заранее выбранным точкам</summary>
		public static Matrix BuildMatrix(IList<Point> srcPoints, IList<Point> dstPoints)
		{
			// Points pair up by index; zero pairs give the identity and one pair gives a pure
			// translation.
			if (srcPoints.Count != dstPoints.Count) throw new ArgumentException("Невозможно построить преобразование. Количество исходных и конечных точек не совпадает");

			var count = srcPoints.Count;

			if (count == 0) return _identity;
			if (count == 1) return CreateTranslation(dstPoints[0] - srcPoints[0]);
			if (count == 2)
			{
				// With two pairs, the per-axis ratio of the absolute deltas sets the scale and the
				// offsets put srcPoints[0] on dstPoints[0]. A rotation about dstPoints[0] then
				// turns the result by the angle between the two segments. Example: (0,0),(1,1) to
				// (2,2),(4,4) gives scale 2, offsets 2 and 2, and a zero rotation.
				var delta = dstPoints[1] - dstPoints[0]; //Смещение конечной фигуры
				var srcDelta = srcPoints[1] - srcPoints[0]; //Смещение исходной

				//Масштабирование
				double scaleX = Math.Abs(delta.X) / Math.Abs(srcDelta.X);
				double scaleY = Math.Abs(delta.Y) / Math.Abs(srcDelta.Y);

				var result = new Matrix();
				result.SetMatrix(scaleX, 0, 0, scaleY, dstPoints[0].X - scaleX * srcPoints[0].X, dstPoints[0].Y - scaleY * srcPoints[0].Y, MatrixType.Translation | MatrixType.Scaling);

				//Поворот
				var dstAngle = Math.Atan2(dstPoints[1].Y - dstPoints[0].Y, dstPoints[1].X - dstPoints[0].X);
				var srcAngle = Math.Atan2(srcPoints[1].Y - srcPoints[0].Y, srcPoints[1].X - srcPoints[0].X);

				// RotateAt expects degrees, so the radian difference is converted here; being
				// appended, the rotation acts after the scaling and translation.
				result.RotateAt((dstAngle - srcAngle) * 180.0 / Math.PI, dstPoints[0]);

				return result;
			}

			//Мощность: 3 и больше
			//Апроксимация методом наименьших квадратов
			double meanXX, meanXY, meanX, meanYDstX, meanYY, meanY, meanYDstY, meanXDstX, meanXDstY, meanDstX, meanDstY;

			// All sums become means below. In the names, X and Y stand for the source point's x and
			// y, DstX and DstY for the destination point's X' and Y'.
			meanXX = 0.0; meanXY = 0.0;
			meanX = 0.0; meanYDstX = 0.0; meanYY = 0.0;
			meanY = 0.0; meanYDstY = 0.0; meanXDstX = 0.0;
			meanXDstY = 0.0; meanDstX = 0.0; meanDstY = 0.0;

			//Рассчет сумматоров
			for (int i = 0; i < count; i++)
			{
				// Accumulates the sums of x, y, x², xy and y², plus x and y times X' and Y';
				// dividing by count below turns each sum into a mean.
				var srcPoint = srcPoints[i];
				var dstPoint = dstPoints[i];

				meanXX += (srcPoint.X * srcPoint.X);
				meanXY += (srcPoint.X * srcPoint.Y);
				meanX += (srcPoint.X);
				meanYY += (srcPoint.Y * srcPoint.Y);
				meanY += (srcPoint.Y);
				meanXDstX += (srcPoint.X * dstPoint.X);
				meanYDstX += (srcPoint.Y * dstPoint.X);
				meanDstX += (dstPoint.X);
				meanXDstY += (srcPoint.X * dstPoint.Y);
				meanYDstY += (srcPoint.Y * dstPoint.Y);
				meanDstY += (dstPoint.Y);
			}

			meanXX /= count;
			meanXY /= count;
			meanX /= count;
			meanYY /= count;
			meanY /= count;
			meanXDstX /= count;
			meanYDstX /= count;
			meanDstX /= count;
			meanXDstY /= count;
			meanYDstY /= count;
			meanDstY /= count;

			var m = new double[2, 3];
			// m is the 2x2 covariance of the source coordinates. The least-squares fit X' = a·x +
			// b·y + c reduces to solving m·(a, b) = (cov(x, X'), cov(y, X')).
			m[0, 0] = meanXX - (meanX * meanX);
			m[0, 1] = meanXY - (meanX * meanY);
			m[1, 0] = meanXY - (meanX * meanY);
			m[1, 1] = meanYY - (meanY * meanY);

			//Первая строчка 3х3 определителя
			var A3 = (double[,])m.Clone();
			A3[0, 0] = meanXDstX - (meanDstX * meanX); //Строчка 6
			A3[1, 0] = meanYDstX - (meanDstX * meanY); //Строчка 7
			Func<double[,], double> DetOfMatrix = delegate(double[,] arg) { return arg[0, 0] * arg[1, 1] - arg[0, 1] * arg[1, 0]; };
			var coefficients = new double[2, 3];
			// Cramer's rule: column 0 of m replaced by the covariances with X', divided by det(m),
			// gives a; the next block replaces column 1 to get b.
			coefficients[0, 0] = DetOfMatrix(A3) / DetOfMatrix(m);

			A3 = (double[,])m.Clone();
			A3[0, 1] = meanXDstX - meanDstX * meanX;
			A3[1, 1] = meanYDstX - meanDstX * meanY;
			coefficients[0, 1] = DetOfMatrix(A3) / DetOfMatrix(m);
			// The intercept makes the fit pass through the means: c = mean(X') − a·mean(x) −
			// b·mean(y).
			coefficients[0, 2] = meanDstX - coefficients[0, 0] * meanX - coefficients[0, 1] * meanY;

			//Вторая строчка 3х3 определителя
			A3 = (double[,])m.Clone();
			// The same two Cramer steps are repeated with Y' to get the second row.
			A3[0, 0] = meanXDstY - meanDstY * meanX; //Строчка 6
			A3[1, 0] = meanYDstY - meanDstY * meanY; //Строчка 7
			coefficients[1, 0] = DetOfMatrix(A3) / DetOfMatrix(m);

			A3 = (double[,])m.Clone();
			A3[0, 1] = meanXDstY - meanDstY * meanX; //Строчка 6
			A3[1, 1] = meanYDstY - meanDstY * meanY; //Строчка 7

			coefficients[1, 1] = DetOfMatrix(A3) / DetOfMatrix(m);
			coefficients[1, 2] = meanDstY - coefficients[1, 0] * meanX - coefficients[1, 1] * meanY;

			// Row 0 drives X' and row 1 drives Y', so they land in M11, M21, OffsetX and in M12,
			// M22, OffsetY, which matches Transform's mapping.
			return new Matrix(coefficients[0, 0], coefficients[1, 0], coefficients[0, 1], coefficients[1, 1], coefficients[0, 2], coefficients[1, 2]);
		}

		public bool Equals(Matrix other)
		{
			return Equals(this, other);
		}

		public override bool Equals(object o)
		{
			if (o == null || !(o is Matrix)) return false;
			return Equals(this, (Matrix)o);
		}

		public static bool Equals(Matrix matrix1, Matrix matrix2)
		{
			// An Identity-flagged matrix and one holding identity values both count as identity,
			// so default(Matrix) equals Identity; if only one side is identity, the result is
			// false.
			if (matrix1.IsIdentity || matrix2.IsIdentity)
			{
				return matrix1.IsIdentity == matrix2.IsIdentity;
			}
			return ((((matrix1.M11.Equals(matrix2.M11)) &&
					  (matrix1.M12.Equals(matrix2.M12))) &&
					  (matrix1.M21.Equals(matrix2.M21))) &&
					  (matrix1.M22.Equals(matrix2.M22))) &&
					  (matrix1.OffsetX.Equals(matrix2.OffsetX)) &&
					  (matrix1.OffsetY.Equals(matrix2.OffsetY));
		}

		public override int GetHashCode()
		{
			// The getters give default(Matrix) and Identity the same hash, as their equality
			// requires.
			return M11.GetHashCode() ^ M12.GetHashCode() ^ M21.GetHashCode() ^ M22.GetHashCode() ^ OffsetX.GetHashCode() ^ OffsetY.GetHashCode();
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "{{M11={0}, M12={1}, M21={2}, M22={3}, OffsetX={4}, OffsetY={5}}}", M11, M12, M21, M22, OffsetX, OffsetY);
		}

		public static bool operator ==(Matrix matrix1, Matrix matrix2)
		{
			return Equals(matrix1, matrix2);
		}

		public static bool operator !=(Matrix matrix1, Matrix matrix2)
		{
			return !(matrix1 == matrix2);
		}

		private void DeriveMatrixType()
		{
			// Off-diagonal terms rule out every fast path. Otherwise the flag starts at Identity,
			// gains Scaling if a diagonal term differs from 1 and Translation if an offset is
			// nonzero, so (2, 0, 0, 1, 0, 5) becomes Scaling | Translation.
			if (_m12 != 0 || _m21 != 0)
			{
				_type = MatrixType.Unknown;
				return;
			}

			_type = MatrixType.Identity;
			if (_m11 != 1 || _m22 != 1)
			{
				_type |= MatrixType.Scaling;
			}

			if (_offsetX != 0 || _offsetY != 0)
			{
				_type |= MatrixType.Translation;
			}
		}

		///<summary>Преобразовывает точку</summary>
		public Point Transform(Point point)
		{
			// Each case reads only the terms its flag allows, so the flag must never claim less
			// than the fields hold.
			switch (_type)
			{
				case MatrixType.Identity:
					return point;
				case MatrixType.Translation:
					return new Point(point.X + _offsetX, point.Y + _offsetY);
				case MatrixType.Scaling:
					return new Point(point.X * _m11, point.Y * _m22);
				case MatrixType.Scaling | MatrixType.Translation:
					return new Point(point.X * _m11 + _offsetX, point.Y * _m22 + _offsetY);
			}

			return new Point(point.X * _m11 + point.Y * _m21 + _offsetX, point.X * _m12 + point.Y * _m22 + _offsetY);
		}

		public void Transform(IList<Point> points)
		{
			for (var i = 0; i < points.Count; i++)
			{
				// Each element is replaced in place, so the caller's list is changed and keeps its
				// length.
				points[i] = Transform(points[i]);
			}
		}

		private static Matrix CreateRotationRadians(double angle)
		{
			return CreateRotationRadians(angle, new Point());
		}

		private static Matrix CreateRotationRadians(double angle, Point center)
		{
			var matrix = new Matrix();
			var sinR = Math.Sin(angle);
			var cosR = Math.Cos(angle);
			// These offsets keep the center fixed. Rotating 90° about (1,0) gives cos 0, sin 1 and
			// offsets 1 and -1, and (1,0) maps to (0 + 0 + 1, 1 + 0 − 1) = (1,0).
			var offsetX = center.X * (1.0 - cosR) + center.Y * sinR;
			var offsetY = center.Y * (1.0 - cosR) - center.X * sinR;
			matrix.SetMatrix(cosR, sinR, -sinR, cosR, offsetX, offsetY, MatrixType.Unknown);
			return matrix;
		}

		private static Matrix CreateScaling(double scaleX, double scaleY, Point center)
		{
			var matrix = new Matrix();
			// Offsets center − scale·center keep the center fixed: scaling by 2 about (2,3) gives
			// offsets -2 and -3, so (2,3) maps to itself.
			matrix.SetMatrix(scaleX, 0, 0, scaleY, center.X - scaleX * center.X, center.Y - scaleY * center.Y, MatrixType.Translation | MatrixType.Scaling);
			return matrix;
		}

		private static Matrix CreateScaling(double scaleX, double scaleY)
		{
			var matrix = new Matrix();
			matrix.SetMatrix(scaleX, 0, 0, scaleY, 0, 0, MatrixType.Scaling);
			return matrix;
		}

		private static Matrix CreateSkewRadians(double skewX, double skewY)
		{
			var matrix = new Matrix();
			// The tangents go off the diagonal: X' = x + y·tan(skewX) and Y' = x·tan(skewY) + y.
			matrix.SetMatrix(1, Math.Tan(skewY), Math.Tan(skewX), 1, 0, 0, MatrixType.Unknown);
			return matrix;
		}

		private static Matrix CreateTranslation(Point offset)
		{
			var matrix = new Matrix();
			matrix.SetMatrix(1, 0, 0, 1, offset.X, offset.Y, MatrixType.Translation);
			return matrix;
		}

		///<summary>Возвращает копию матрицы, а предыдущую перемножает на данную</summary>
		public static Matrix Multiply(Matrix matrix1, Matrix matrix2)
		{
			// Both structs arrive as copies, so the fast paths below edit matrix1 and return it
			// without touching the caller's values.
			var type = matrix1._type;
			var type2 = matrix2._type;

			if (type2 == MatrixType.Identity)
			{
				return matrix1;
			}

			if (type == MatrixType.Identity)
			{
				return matrix2;
			}

			// A translation applied second only shifts the result, so the offsets add; the flag
			// widens unless matrix1 is Unknown.
			if (type2 == MatrixType.Translation)
			{
				matrix1._offsetX += matrix2._offsetX;
				matrix1._offsetY += matrix2._offsetY;
				if (type != MatrixType.Unknown)
				{
					matrix1._type |= MatrixType.Translation;
				}
				return matrix1;
			}

			if (type == MatrixType.Translation)
			{
				// A translation applied first passes through matrix2: (2,3) followed by scaling 2
				// gives offsets 4 and 6, and (1,1) maps to (6,8), the same as ((1+2)·2, (1+3)·2).
				var translationX = matrix1._offsetX;
				var translationY = matrix1._offsetY;
				matrix1 = matrix2;
				matrix1._offsetX = (translationX * matrix2._m11 + translationY * matrix2._m21) + matrix2._offsetX;
				matrix1._offsetY = (translationX * matrix2._m12 + translationY * matrix2._m22) + matrix2._offsetY;
				matrix1._type = (type2 == MatrixType.Unknown) ? MatrixType.Unknown : (MatrixType.Scaling | MatrixType.Translation);
				return matrix1;
			}

			if ((type == MatrixType.Scaling) && (type2 == MatrixType.Scaling))
			{
				matrix1._m11 *= matrix2._m11;
				matrix1._m22 *= matrix2._m22;
				return matrix1;
			}

			if ((type == (MatrixType.Scaling | MatrixType.Translation)) && (type2 == (MatrixType.Scaling | MatrixType.Translation)))
			{
				matrix1._m11 *= matrix2._m11;
				matrix1._m22 *= matrix2._m22;
				// matrix1's offset is scaled by matrix2 before matrix2's own offset is added,
				// because matrix1 runs first.
				matrix1._offsetX = (matrix2._m11 * matrix1._offsetX) + matrix2._offsetX;
				matrix1._offsetY = (matrix2._m22 * matrix1._offsetY) + matrix2._offsetY;
				return matrix1;
			}

			if ((type == MatrixType.Scaling) && (type2 == (MatrixType.Scaling | MatrixType.Translation)))
			{
				matrix1._m11 *= matrix2._m11;
				matrix1._m22 *= matrix2._m22;
				matrix1._offsetX = matrix2._offsetX;
				matrix1._offsetY = matrix2._offsetY;
				matrix1._type = MatrixType.Scaling | MatrixType.Translation;
				return matrix1;
			}

			if ((type == (MatrixType.Scaling | MatrixType.Translation)) && (type2 == MatrixType.Scaling))
			{
				matrix1._m11 *= matrix2._m11;
				matrix1._m22 *= matrix2._m22;
				matrix1._offsetX *= matrix2._m11;
				matrix1._offsetY *= matrix2._m22;
				return matrix1;
			}

			// This is the full product in row-vector order; the constructor derives the flag
			// again, so a product that cancels back to scaling regains the fast paths.
			var m11 = ((matrix1._m11 * matrix2._m11) + (matrix1._m12 * matrix2._m21));
			var m12 = ((matrix1._m11 * matrix2._m12) + (matrix1._m12 * matrix2._m22));
			var m21 = ((matrix1._m21 * matrix2._m11) + (matrix1._m22 * matrix2._m21));
			var m22 = ((matrix1._m21 * matrix2._m12) + (matrix1._m22 * matrix2._m22));
			var dx = ((matrix1._offsetX * matrix2._m11) + (matrix1._offsetY * matrix2._m21)) + matrix2._offsetX;
			var dy = ((matrix1._offsetX * matrix2._m12) + (matrix1._offsetY * matrix2._m22)) + matrix2._offsetY;

			return new Matrix(m11, m12, m21, m22, dx, dy);
		}

		///<summary>Умножает матрицу на данную</summary>
		public void Append(Matrix matrix)
		{
			this = this * matrix;
		}

		///<summary>Умножает данную матрицу на матрицу-аргумент</summary>
		public void Prepend(Matrix matrix)
		{
			this = matrix * this;
		}

		///<summary>Поворот против часовой стрелки</summary>
		public void Rotate(double angle)
		{
			// The angle is in degrees, and the remainder keeps its sign, so -450 becomes -90.
			// Math.PI / 180.0 converts degrees to radians, so 90 becomes π/2.
			angle %= 360.0;
			this = this * CreateRotationRadians(angle * (Math.PI / 180.0));
		}

		///<summary>Поворот против часовой стрелки (предыдущее значений домножается на данное)</summary>
		public void RotatePrepend(double angle)
		{
			angle %= 360.0;
			this = CreateRotationRadians(angle * (Math.PI / 180.0)) * this;
		}

		///<summary>Поворот на угол вокруг заданной точки</summary>
		public void RotateAt(double angle, Point center)
		{
			angle %= 360.0;
			this = this * CreateRotationRadians(angle * (Math.PI / 180.0), center);
		}

		///<summary>Поворот на угол вокруг заданной точки</summary>
		public void RotateAtPrepend(double angle, Point center)
		{
			angle %= 360.0;
			this = CreateRotationRadians(angle * (Math.PI / 180.0), center) * this;
		}

		///<summary>Масштабирование от центра координат</summary>
		public void Scale(double scaleX, double scaleY)
		{
			this = this * CreateScaling(scaleX, scaleY);
		}

		///<summary>Масштабирование от центра координат (предыдущее значений домножается на данное)</summary>
		public void ScalePrepend(double scaleX, double scaleY)
		{
			this = CreateScaling(scaleX, scaleY) * this;
		}

		///<summary>Масштабирование от указанного центра</summary>
		public void ScaleAt(double scaleX, double scaleY, Point center)
		{
			this = this * CreateScaling(scaleX, scaleY, center);
		}

		///<summary>Масштабирование от указанного центра (предыдущее значений домножается на данное)</summary>
		public void ScaleAtPrepend(double scaleX, double scaleY, Point center)
		{
			this = CreateScaling(scaleX, scaleY, center) * this;
		}

		///<summary>Наклон по указанным осям</summary>
		public void Skew(double skewX, double skewY)
		{
			// Degrees are reduced and converted as in Rotate; a skewX of 45 gives tan = 1, so X'
			// gains y.
			skewX %= 360.0;
			skewY %= 360.0;

			this = this * CreateSkewRadians(skewX * (Math.PI / 180.0), skewY * (Math.PI / 180.0));
		}

		///<summary>Наклон по указанным осям (предыдущее значений домножается на данное)</summary>
		public void SkewPrepend(double skewX, double skewY)
		{
			skewX %= 360.0;
			skewY %= 360.0;

			this = CreateSkewRadians(skewX * (Math.PI / 180.0), skewY * (Math.PI / 180.0)) * this;
		}

		///<summary>Смещение</summary>
		public void Translate(Point offset)
		{
			// On default(Matrix) the identity is copied first, so the diagonal still reads 1 once
			// the flag changes. Adding to the offsets equals appending a translation, since a
			// translation applied last only shifts the result.
			if (_type == MatrixType.Identity) this = _identity;
			if (_type == MatrixType.Unknown)
			{
				_offsetX += offset.X;
				_offsetY += offset.Y;
				return;
			}
			_offsetX += offset.X;
			_offsetY += offset.Y;
			_type |= MatrixType.Translation;
		}

		///<summary>Смещение (предыдущее значений домножается на данное)</summary>
		public void TranslatePrepend(Point offset)
		{
			// The translation runs before the existing transform, so it passes through it:
			// prepending (1,0) to scaling by 2 shifts results by 2.
			this = CreateTranslation(offset) * this;
		}

		public static Matrix operator *(Matrix matrix1, Matrix matrix2)
		{
			return Multiply(matrix1, matrix2);
		}

		private void SetMatrix(double m11, double m12, double m21, double m22, double offsetX, double offsetY, MatrixType type)
		{
			_m11 = m11;
			_m12 = m12;
			_m21 = m21;
			_m22 = m22;
			_offsetX = offsetX;
			_offsetY = offsetY;
			_type = type;
		}
	}
}
