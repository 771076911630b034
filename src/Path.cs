/*
 * Keeps an ordered list of points plus a closed flag, and treats consecutive points as edges. A
 * closed path adds one more edge, from the last point back to the first. Perimeter and area walk
 * the edges through GetEdge, while bounds scan the points directly. Clone and Transform produce a
 * new path with the same closed flag.
 */
namespace Sydaza.Geometry
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	///<summary>Путь</summary>
	[Serializable()]
	public class Path: IEquatable<Path>, ICloneable
	{
		///<summary>Точки</summary>
		public IList<Point> Points
		{
			get
			{
				// The internal list itself is returned, so callers edit the path's points in
				// place.
				return _points;
			}
		}

		///<summary>Путь замкнут</summary>
		public bool IsClosed
		{
			get
			{
				return _isClosed;
			}
			set
			{
				_isClosed = value;
			}
		}

		///<summary>Количество ребер</summary>
		public int EdgeCount
		{
			get
			{
				// One point has no edge; three points give 2 edges when open and 3 when closed,
				// the third joining the last point to the first.
				if (_points.Count <= 1) return 0;
				if (!_isClosed) return _points.Count - 1;
				return _points.Count;
			}
		}

		private readonly List<Point> _points;
		private bool _isClosed;

		public Point this[int index]
		{
			get
			{
				return _points[index];
			}
			set
			{
				_points[index] = value;
			}
		}

		///<summary>Создает путь</summary>
		public Path()
		{
			_points = new List<Point>();
			_isClosed = false;
		}

		///<summary>Создает путь</summary>
		public Path(int capacity)
		{
			_points = new List<Point>(capacity);
			_isClosed = false;
		}

		public object Clone()
		{
			var result = new Path(_points.Count);
			foreach (var point in _points)
			{
				// Point is a struct, so the copy's list holds values of its own.
				result._points.Add(point);
			}
			result._isClosed = _isClosed;
			return result;
		}

		public static bool Equals(Path path1, Path path2)
		{
			if (ReferenceEquals(path1, path2)) return true;
			if (path1 == null || path2 == null) return false;

			if (path1.IsClosed != path2.IsClosed) return false;

			return path1.Points.SequenceEqual(path2.Points);
		}

		public override bool Equals(object o)
		{
			if (o == null || !(o is Path)) return false;
			return Equals(this, (Path)o);
		}

		public bool Equals(Path value)
		{
			return Equals(this, value);
		}

		public override int GetHashCode()
		{
			int result = IsClosed.GetHashCode();
			foreach (var point in Points)
			{
				result ^= point.GetHashCode();
			}
			return result;
		}

		///<summary>Возвращает ребро пути (отрезок линии)</summary>
		public LineSegment GetEdge(int index)
		{
			if (index < 0 || index >= EdgeCount) throw new IndexOutOfRangeException("Недопустимый индекс ребра");
			// Only a closed path reaches this index, since an open path stops at Count − 2; it
			// yields the closing edge.
			if (index == _points.Count - 1) return new LineSegment(_points.Last(), _points.First());
			return new LineSegment(_points[index], _points[index + 1]);
		}

		///<summary>Вычисляет периметр пути (не обязательно замкнутого)</summary>
		public double CalcPerimeter()
		{
			double result = 0.0;
			for (int i = 0; i < EdgeCount; i++)
			{
				result += GetEdge(i).Length;
			}
			return result;
		}

		///<summary>Вычисляется площадь фигуры, заключенной в пути (или 0, если не замкнутый)</summary>
		public double CalcArea()
		{
			if (!_isClosed) return 0.0;

			double result = 0.0;
			for (int i = 0; i < EdgeCount; i++)
			{
				result += GetEdge(i).IntegralArea;
			}
			// Summing IntegralArea over a closed loop is the shoelace formula. For
			// (0,0),(2,0),(2,2),(0,2) the terms are 0, 0, -4 and 0, and Abs returns 4 whichever
			// way the points run.
			return Math.Abs(result);
		}

		public Rect CalcBounds()
		{
			if (_points.Count == 0) return Rect.Empty;

			double minX, minY, maxX, maxY;

			minX = _points[0].X;
			minY = _points[0].Y;
			maxX = _points[0].X;
			maxY = _points[0].Y;

			for (int i = 1; i < _points.Count; i++)
			{
				// else-if is enough because a value below the current minimum cannot also exceed
				// the maximum; a single point yields a zero-size rectangle at that point.
				if (_points[i].X < minX) minX = _points[i].X;
				else if (_points[i].X > maxX) maxX = _points[i].X;

				if (_points[i].Y < minY) minY = _points[i].Y;
				else if (_points[i].Y > maxY) maxY = _points[i].Y;
			}

			return new Rect(minX, minY, maxX - minX, maxY - minY);
		}

		public Path Transform(Point.Transformation transformation)
		{
			var result = new Path { _isClosed = _isClosed };
			foreach (var point in Points)
			{
				result.Points.Add(transformation(point));
			}
			return result;
		}
	}
}
