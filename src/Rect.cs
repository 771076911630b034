namespace Sydaza.Geometry
{
	using System;

	///<summary>Прямоугольник (ограничивающая рамка)</summary>
	[Serializable()]
	public struct Rect
	{
		///<summary>Пустой прямоугольник (границы пустого множества точек)</summary>
		public static Rect Empty
		{
			get { return _empty; }
		}

		///<summary>Левый верхний угол (наименьшие координаты)</summary>
		public Point Location
		{
			get { return _location; }
		}

		///<summary>Размер</summary>
		public Size Size
		{
			get { return _size; }
		}

		///<summary>Координата X</summary>
		public double X
		{
			get { return _location.X; }
		}

		///<summary>Координата Y</summary>
		public double Y
		{
			get { return _location.Y; }
		}

		///<summary>Ширина</summary>
		public double Width
		{
			get { return _size.Width; }
		}

		///<summary>Высота</summary>
		public double Height
		{
			get { return _size.Height; }
		}

		private Point _location;
		private Size _size;
		private static readonly Rect _empty = new Rect { _size = Size.Empty };

		///<summary>Создает прямоугольник</summary>
		public Rect(double x, double y, double width, double height)
		{
			_location = new Point(x, y);
			_size = new Size(width, height);
		}

		///<summary>Создает прямоугольник по двум противоположным углам</summary>
		public Rect(Point point1, Point point2)
			: this(Math.Min(point1.X, point2.X), Math.Min(point1.Y, point2.Y), Math.Abs(point2.X - point1.X), Math.Abs(point2.Y - point1.Y))
		{
		}

		///<summary>Возвращает наименьший прямоугольник, содержащий оба</summary>
		public Rect Union(Rect rect)
		{
			if (_size.IsEmpty) return rect;
			if (rect._size.IsEmpty) return this;

			var x = Math.Min(X, rect.X);
			var y = Math.Min(Y, rect.Y);
			return new Rect(x, y, Math.Max(X + Width, rect.X + rect.Width) - x, Math.Max(Y + Height, rect.Y + rect.Height) - y);
		}
	}
}
