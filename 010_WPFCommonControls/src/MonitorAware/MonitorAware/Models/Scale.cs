using System;
using System.Windows;

namespace MonitorAware.MonitorAware.Models
{
    /// <summary>A scale factor per axis, compared by value.</summary>
    public sealed class Scale : IEquatable<Scale>
    {
        public static readonly DependencyProperty ScaleProperty = DependencyProperty.RegisterAttached(
            "Scale", typeof(Scale), typeof(Scale), new PropertyMetadata(null));

        public Scale(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; }

        public double Y { get; }

        public bool Equals(Scale other) => !(other is null) && X.Equals(other.X) && Y.Equals(other.Y);

        public override bool Equals(object obj) => Equals(obj as Scale);

        public override int GetHashCode() => X.GetHashCode() ^ (Y.GetHashCode() * 397);

        public static bool operator ==(Scale left, Scale right) => left is null ? right is null : left.Equals(right);

        public static bool operator !=(Scale left, Scale right) => !(left == right);
    }
}
