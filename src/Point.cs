/*
 * Serves as both a 2D point and a vector. It offers coordinates, polar angle and length, addition,
 * subtraction and the dot product, and construction from an angle and a length. Transformation is
 * the point-mapping delegate that Path.Transform and Contour.Transform apply to each point.
 */
namespace Sydaza.Geometry
{
	using System;
	using System.Globalization;

	///<summary>Двумерная точка/вектор</summary>
	[Serializable()]
	public struct Point: IEquatable<Point>
	{
		///<summary>Угол до оси Х (в радианах)</summary>
		public double Angle
		{
			get
			{
				// For the zero vector Atan2 returns 0, so Normalize turns (0,0) into (1,0).
				return Math.Atan2(_y, _x);
			}
		}

		///<summary>Длина вектора</summary>
		public double Length
		{
			get
			{
				return Math.Sqrt(LengthSquared);
			}
		}

		///<summary>Квадрат длины вектора</summary>
		public double LengthSquared
		{
			get
			{
				return _x * _x + _y * _y;
			}
		}

		///<summary>Координата X</summary>
		public double X
		{
			get { return _x; }
			set { _x = value; }
		}

		///<summary>Координата Y</summary>
		public double Y
		{
			get { return _y; }
			set { _y = value; }
		}

		private double _x;
		private double _y;

		///<summary>Создает точку или вектор</summary>
		public Point(double x, double y)
		{
			_x = x;
			_y = y;
		}

		public bool Equals(Point other)
		{
			return Equals(this, other);
		}

		public override bool Equals(object o)
		{
			if (o == null || !(o is Point)) return false;
			return Equals(this, (Point)o);
		}

		public static bool Equals(Point point1, Point point2)
		{
			// double.Equals treats NaN as equal to NaN, unlike ==, so a point with NaN coordinates
			// still equals itself and can be found in hash-based collections.
			return (point1.X.Equals(point2.X) && point1.Y.Equals(point2.Y));
		}

		public override int GetHashCode()
		{
			return X.GetHashCode() ^ Y.GetHashCode();
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "{{X={0}, Y={1}}}", X, Y);
		}

		/// <summary>
		/// Matrix.Transform(Point) fits this signature, so it can be passed to Path.Transform or
		/// Contour.Transform.
		/// </summary>
		public delegate Point Transformation(Point point);

		public static bool operator ==(Point point1, Point point2)
		{
			return Equals(point1, point2);
		}

		public static bool operator !=(Point point1, Point point2)
		{
			return !(point1 == point2);
		}

		///<summary>Умножение векторов</summary>
		public double Multiply(Point point)
		{
			// Dot product, e.g. (1,2)·(3,4) = 3 + 8 = 11; operator * returns this scalar, not a
			// point.
			return _x * point._x + _y * point._y;
		}

		///<summary>Сложение векторов</summary>
		public Point Add(Point point)
		{
			return new Point(_x + point._x, _y + point._y);
		}

		///<summary>Вычитание векторов</summary>
		public Point Subtract(Point point)
		{
			return new Point(_x - point._x, _y - point._y);
		}

		///<summary>Создает вектор по углу и длине</summary>
		public static Point FromPolar(double angle, double length)
		{
			return new Point(length * Math.Cos(angle), length * Math.Sin(angle));
		}

		///<summary>Скалярное произведение векторов</summary>
		public static double operator *(Point point1, Point point2)
		{
			return point1.Multiply(point2);
		}

		public static Point operator +(Point point1, Point point2)
		{
			return point1.Add(point2);
		}

		public static Point operator -(Point point1, Point point2)
		{
			return point1.Subtract(point2);
		}

		///<summary>Возвращает вектор-единицу (точку на окружности с радиусом 1), угол которой совпадает с углом данной точки</summary>
		public Point Normalize()
		{
			// Goes through the angle instead of dividing by Length: (3,4) comes back as about
			// (0.6, 0.8), with rounding from Cos and Sin.
			return FromPolar(Angle, 1);
		}
	}
}
