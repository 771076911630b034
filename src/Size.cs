#region Using Directives

using System;

#endregion

namespace Sydaza.Geometry
{
    /// <summary>
    /// Represents a size
    /// </summary>
    [Serializable]
    public struct Size : IEquatable<Size>
    {
        #region Private State

        private double _width;
        private double _height;
        private static readonly Size _empty;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Size"/> structure.
        /// </summary>
        /// <param name="width">The width of this <see cref="Size"/>.</param>
        /// <param name="height">The height of this <see cref="Size"/>.</param>
        public Size(double width, double height)
        {
            // A negative dimension is reserved for the empty state, so callers can never create
            // one.
            if ((width < 0) || (height < 0))
            {
                throw new ArgumentException("Ширина и высота должны быть неотрицательными");
            }

            _width = width;
            _height = height;
        }

        static Size()
        {
            // The object initializer writes the fields directly and skips the constructor's
            // non-negative check. This is the only place a negative value is stored. Note that
            // default(Size) is 0 by 0, not Empty.
            _empty = new Size { _width = double.NegativeInfinity, _height = double.NegativeInfinity };
        }

        #endregion Constructors

        #region Public Methods
        /// <summary>
        /// Compares two size objects for equality.
        /// </summary>
        /// <param name="other">comparand</param>
        /// <returns>true if other is the same as this</returns>
        public bool Equals(Size other)
        {
            return Equals(this, other);
        }

        /// <summary>
        /// Compares two Size instances for exact equality.  Note that double values can acquire error
        /// when operated upon, such that an exact comparison between two values which are logically equal
        /// may fail.  The <seealso cref="Equals(Size, Size)"/> method should be used more generally.
        /// </summary>
        /// <param name="o">The object to compare</param>
        /// <returns>Whether the object is a Size exactly equal to this one</returns>
        public override bool Equals(object o)
        {
            if (o == null || !(o is Size))
            {
                return false;
            }
            // The unboxed value goes through the static Equals, so empty sizes behave the same
            // here as through == and IEquatable.
            return Equals(this, (Size)o);
        }

        /// <summary>
        /// Compares two Size instances for exact equality.  Note that double values can acquire error
        /// when operated upon, such that an exact comparison between two values which are
        /// logically equal may fail.  The <seealso cref="Equals(Size, Size)"/> method should
        /// be used more generally.
        /// </summary>
        /// <param name="size1">The first size to compare</param>
        /// <param name="size2">The second size to compare</param>
        /// <returns>Whether the two sizes are exactly equal</returns>
        public static bool Equals(Size size1, Size size2)
        {
            // If they're both empty, don't go any further
            if (size1.IsEmpty)
            {
                // All empty sizes compare equal, whatever their stored values. An empty size is
                // never equal to a non-empty one.
                return size2.IsEmpty;
            }
            else if (size1.Width.Equals(size2.Width))
            {
                return (size1.Height.Equals(size2.Height));
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns a GetHashCode value for the Size object
        /// </summary>
        /// <returns>int containing the GetHashCode of the double width and height</returns>
        public override int GetHashCode()
        {
            if (IsEmpty)
            {
                // Empty returns a fixed hash so that it agrees with Equals, which treats every
                // empty size as the same.
                return 0;
            }
            else
            {
                // XOR is symmetric, so {2,3} and {3,2} get the same hash. They stay unequal under
                // Equals, so this only causes a collision.
                return Width.GetHashCode() ^ Height.GetHashCode();
            }
        }

        /// <summary>
        /// Creates a string representation of this object based on the invariant culture.
        /// </summary>
        /// <returns>A string representation of this object.</returns>
        public override string ToString()
        {
            if (IsEmpty)
            {
                return "Empty";
            }
            // The doubled braces produce literal braces. With the invariant culture, {2.5,3}
            // formats as "{Width=2.5, Height=3}" whatever the current culture.
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{{Width={0}, Height={1}}}", Width, Height);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Width of the Size.  This cannot be set to negative, and will only be negative
        /// if this is the empty size.  Note that this is the one case where we allow a negative
        /// value.  If this is empty, IsEmpty returns true and Width cannot be set.
        /// </summary>
        public double Width
        {
            get
            {
                return _width;
            }

            set
            {
                // The empty check runs first, so setting either dimension on Empty throws
                // InvalidOperationException even when the value is valid. Because Size is a
                // struct, a setter only changes the copy it is called on.
                if (IsEmpty)
                {
                    throw new InvalidOperationException("Невозможно изменить пустое значение");
                }
                if (value < 0)
                {
                    throw new ArgumentException("Ширина должна быть неотрицательной");
                }
                _width = value;
            }
        }

        /// <summary>
        /// Height of the Size.  This cannot be set to negative, and will only be negative if
        /// this is the empty size.  Note that this is the one case where we allow a negative
        /// value.  If this is empty, IsEmpty returns true and Height cannot be set.
        /// </summary>
        public double Height
        {
            get
            {
                return _height;
            }

            set
            {
                if (IsEmpty)
                {
                    throw new InvalidOperationException("Невозможно изменить пустое значение");
                }
                if (value < 0)
                {
                    throw new ArgumentException("Высота должна быть неотрицательной");
                }

                _height = value;
            }
        }

        /// <summary>
        /// An empty Size, whose width and height are negative infinity.
        /// </summary>
        public static Size Empty
        {
            get
            {
                return _empty;
            }
        }

        /// <summary>
        /// Returns true if either dimension (Width or Height) is negative.
        /// Note that size.Height == 0 does not imply this.IsEmpty == true.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                // Width and height can only go negative through _empty, so any Size with a
                // negative dimension is treated as empty. A zero dimension does not count as
                // empty.
                return (_width < 0) || (_height < 0);
            }
        }

        #endregion Public Properties

        #region Operators

        /// <summary>
        /// Compares two size objects for equality.
        /// </summary>
        /// <param name="size1">first operand</param>
        /// <param name="size2">second operand</param>
        /// <returns>true if the two are exactly the same</returns>
        public static bool operator ==(Size size1, Size size2)
        {
            return Equals(size1, size2);
        }

        /// <summary>
        /// Compares two size objects for inequality.
        /// </summary>
        /// <param name="size1">first operand</param>
        /// <param name="size2">second operand</param>
        /// <returns>true if the two are not the same</returns>
        public static bool operator !=(Size size1, Size size2)
        {
            // Inequality is defined as the negation of ==, so both operators share the same
            // empty-size rule.
            return !(size1 == size2);
        }

        /// <summary>
        /// Add size to this - the sum of the two sizes
        /// </summary>
        public Size Add(Size size)
        {
            // If either operand is empty, the left operand comes back unchanged. So Empty + {1,1}
            // is Empty, and {1,1} + Empty is {1,1}.
            if (IsEmpty || size.IsEmpty)
            {
                return this;
            }
            else
            {
                // Both operands are non-negative here, so the constructor check cannot fail. A
                // very large sum becomes positive infinity rather than throwing.
                return new Size(_width + size._width, _height + size._height);
            }
        }

        /// <summary>
        /// Subtract size from this - with 0 as a minimum
        /// </summary>
        public Size Subtract(Size size)
        {
            // Each dimension is clamped separately, so the result can never be negative. For
            // example, {5,3} - {2,7} gives {3,0}. Empty operands follow the same rule as Add.
            return (IsEmpty || size.IsEmpty) ? this : new Size(Math.Max(_width - size._width, 0), Math.Max(_height - size._height, 0));
        }

        /// <summary>
        /// Add size to this - the sum of the two sizes
        /// </summary>
        public static Size operator +(Size size1, Size size2)
        {
            return size1.Add(size2);
        }

        /// <summary>
        /// Subtract size from this - with 0 as a minimum
        /// </summary>
        public static Size operator -(Size size1, Size size2)
        {
            return size1.Subtract(size2);
        }

        #endregion Operators
    }
}
