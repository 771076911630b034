/*
 * Holds a shape as an ordered list of Path parts and answers every question by going through those
 * parts. Perimeter adds up the parts' perimeters, and bounds unions each part's box, starting from
 * Rect.Empty. Clone and Transform build a new contour part by part, so this one is left unchanged.
 */
namespace Sydaza.Geometry
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	///<summary>Контур (набор путей, может содержать отверстия)</summary>
	[Serializable()]
	public class Contour: IEquatable<Contour>, ICloneable
	{
		///<summary>Части контура (в одном должна быть внешняя граница, в остальных - отверстия)</summary>
		public IList<Path> Parts
		{
			get
			{
				// The live internal list is returned, so adding or removing parts through it
				// changes this contour directly.
				return _parts;
			}
		}

		private readonly List<Path> _parts;

		public Path this[int index]
		{
			get
			{
				return _parts[index];
			}
			set
			{
				_parts[index] = value;
			}
		}

		///<summary>Создает контур</summary>
		public Contour()
		{
			_parts = new List<Path>();
		}

		public object Clone()
		{
			var result = new Contour();
			foreach (var path in _parts)
			{
				// Each Path is cloned too, so editing points in the copy leaves the source
				// contour's paths untouched.
				result._parts.Add((Path)path.Clone());
			}
			return result;
		}

		public static bool Equals(Contour contour1, Contour contour2)
		{
			if (ReferenceEquals(contour1, contour2)) return true;
			if (contour1 == null || contour2 == null) return false;
			return contour1.Parts.SequenceEqual(contour2.Parts);
		}

		public override bool Equals(object o)
		{
			if (o == null || !(o is Contour)) return false;
			return Equals(this, (Contour)o);
		}

		public bool Equals(Contour value)
		{
			return Equals(this, value);
		}

		public override int GetHashCode()
		{
			int result = 0;
			foreach (var part in Parts)
			{
				// XOR ignores order, so two contours with the same parts in a different order hash
				// alike, although Equals compares them in sequence and calls them unequal.
				result ^= part.GetHashCode();
			}
			return result;
		}

		///<summary>Вычисляет периметр контура</summary>
		public double CalcPerimeter()
		{
			return _parts.Sum(contourPart => contourPart.CalcPerimeter());
		}

		public Rect CalcBounds()
		{
			var result = Rect.Empty;
			foreach (var path in _parts)
			{
				result = result.Union(path.CalcBounds());
			}
			return result;
		}

		public Contour Transform(Point.Transformation transformation)
		{
			var result = new Contour();
			foreach (var path in Parts)
			{
				result.Parts.Add(path.Transform(transformation));
			}
			return result;
		}
	}
}
