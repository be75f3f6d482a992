// Stand-in for AutoCAD's API (Autodesk.AutoCAD.Geometry): AutoCAD is a host program, not rebuilt here.
using System;

namespace Autodesk.AutoCAD.Geometry
{
    public struct Point3d
    {
        public Point3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public Point3d TransformBy(Matrix3d leftSide)
        {
            double[] m = leftSide.ToArray();
            return new Point3d(m[0] * X + m[1] * Y + m[2] * Z + m[3],
                               m[4] * X + m[5] * Y + m[6] * Z + m[7],
                               m[8] * X + m[9] * Y + m[10] * Z + m[11]);
        }

        public override string ToString() { return "(" + X + "," + Y + "," + Z + ")"; }
    }

    /// <summary>A 4x4 affine matrix, row by row, applied to points as columns.</summary>
    public struct Matrix3d
    {
        private readonly double[] data;

        public Matrix3d(double[] data)
        {
            this.data = (double[])data.Clone();
        }

        public static Matrix3d Identity
        {
            get { return new Matrix3d(new double[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 }); }
        }

        public double[] ToArray() { return (double[])(data ?? Identity.data).Clone(); }

        /// <summary>Gauss-Jordan elimination with partial pivoting.</summary>
        public Matrix3d Inverse()
        {
            double[] a = ToArray();
            double[] inv = Identity.ToArray();
            for (int col = 0; col < 4; col++)
            {
                int pivot = col;
                for (int r = col + 1; r < 4; r++)
                    if (Math.Abs(a[r * 4 + col]) > Math.Abs(a[pivot * 4 + col])) pivot = r;
                if (Math.Abs(a[pivot * 4 + col]) < 1e-12) throw new InvalidOperationException("matrix is singular");
                for (int c = 0; c < 4; c++)
                {
                    Swap(a, col * 4 + c, pivot * 4 + c);
                    Swap(inv, col * 4 + c, pivot * 4 + c);
                }
                double d = a[col * 4 + col];
                for (int c = 0; c < 4; c++) { a[col * 4 + c] /= d; inv[col * 4 + c] /= d; }
                for (int r = 0; r < 4; r++)
                {
                    if (r == col) continue;
                    double f = a[r * 4 + col];
                    for (int c = 0; c < 4; c++) { a[r * 4 + c] -= f * a[col * 4 + c]; inv[r * 4 + c] -= f * inv[col * 4 + c]; }
                }
            }
            return new Matrix3d(inv);
        }

        private static void Swap(double[] v, int i, int j) { double t = v[i]; v[i] = v[j]; v[j] = t; }
    }
}
