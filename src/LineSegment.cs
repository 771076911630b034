/*
 * Stores an ordered pair of points and derives length, direction, a bounding box and a signed area
 * term from them. Equality and == compare P1 with P1 and P2 with P2, so a reversed segment is a
 * different value.
 */
namespace Sydaza.Geometry
{
	using System;

	///<summary>Отрезок линии</summary>
	[Serializable()]
	public struct LineSegment : IEquatable<LineSegment>
	{
		///<summary>Первая точка</summary>
		public Point P1
		{
			get { return _p1; }
			set { _p1 = value; }
		}

		///<summary>Вторая точка</summary>
		public Point P2
		{
			get { return _p2; }
			set { _p2 = value; }
		}

		///<summary>Длина отрезка</summary>
		public double Length
		{
			get
			{
				return Math.Sqrt(LengthSquared);
			}
		}

		///<summary>Квадрат длины отрезка</summary>
		public double LengthSquared
		{
			get
			{
				var dx = _p2.X - _p1.X;
				var dy = _p2.Y - _p1.Y;
				return dx * dx + dy * dy;
			}
		}

		///<summary>Угол между линией отрезка и осью Х</summary>
		public double Angle
		{
			get
			{
				var dx = (_p2.X - _p1.X);
				var dy = (_p2.Y - _p1.Y);

				// Atan2 gives radians from -π to π, measured along the direction from P1 to P2, so
				// (0,0)→(0,1) yields π/2.
				return Math.Atan2(dy, dx);
			}
		}

		public double IntegralArea
		{
			// Signed trapezoid area between the segment and the X axis, which Path.CalcArea sums
			// over the edges: (0,1)→(2,1) gives 2·2/2 = 2, and the reversed segment gives -2.
			get { return (_p2.X - _p1.X) * (_p2.Y + _p1.Y) / 2.0; }
		}

		public Rect Bounds
		{
			get
			{
				return new Rect(_p1, _p2);
			}
		}

		private Point _p1, _p2;

		///<summary>Создает отрезок</summary>
		public LineSegment(Point p1, Point p2)
		{
			_p1 = p1;
			_p2 = p2;
		}

		public static bool Equals(LineSegment lineSegment1, LineSegment lineSegment2)
		{
			return (lineSegment1.P1.Equals(lineSegment2.P1) &&
					lineSegment1.P2.Equals(lineSegment2.P2));
		}

		public override bool Equals(object o)
		{
			if (o == null || !(o is LineSegment)) return false;
			return Equals(this, (LineSegment)o);
		}

		public bool Equals(LineSegment value)
		{
			return Equals(this, value);
		}

		public override int GetHashCode()
		{
			// XOR is symmetric, so a segment and its reverse get the same hash while still
			// comparing unequal.
			return P1.GetHashCode() ^ P2.GetHashCode();
		}

		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{{P1={0}, P2={1}}}", P1, P2);
		}

		public static bool operator ==(LineSegment lineSegment1, LineSegment lineSegment2)
		{
			return Equals(lineSegment1, lineSegment2);
		}

		public static bool operator !=(LineSegment lineSegment1, LineSegment lineSegment2)
		{
			return !(lineSegment1 == lineSegment2);
		}
	}
}
