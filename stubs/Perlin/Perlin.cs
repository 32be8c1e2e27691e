// Stand-in for the Perlin noise class from Unity's Procedural Examples (global namespace, used by
// Lightning.cs). Own implementation: 3D gradient noise on an integer lattice with a fixed,
// seeded permutation, quintic fade and the 12 cube-edge gradients. Noise is 0 at lattice points
// and stays roughly within -1..1.
using System;

public class Perlin
{
    private const int Size = 256;
    private const int DefaultSeed = 20160601;

    private static readonly int[,] Gradients =
    {
        { 1, 1, 0 }, { -1, 1, 0 }, { 1, -1, 0 }, { -1, -1, 0 },
        { 1, 0, 1 }, { -1, 0, 1 }, { 1, 0, -1 }, { -1, 0, -1 },
        { 0, 1, 1 }, { 0, -1, 1 }, { 0, 1, -1 }, { 0, -1, -1 }
    };

    // Doubled so that lookups of index + 1 need no wrap.
    private readonly int[] perm = new int[Size * 2];

    public Perlin() : this(DefaultSeed)
    {
    }

    public Perlin(int seed)
    {
        var order = new int[Size];
        for (int i = 0; i < Size; i++)
            order[i] = i;
        var random = new Random(seed);
        for (int i = Size - 1; i > 0; i--)
        {
            int j = random.Next(i + 1);
            int t = order[i];
            order[i] = order[j];
            order[j] = t;
        }
        for (int i = 0; i < Size * 2; i++)
            perm[i] = order[i & (Size - 1)];
    }

    public float Noise(float x, float y, float z)
    {
        double fx = Math.Floor(x), fy = Math.Floor(y), fz = Math.Floor(z);
        int xi = (int)((long)fx & (Size - 1));
        int yi = (int)((long)fy & (Size - 1));
        int zi = (int)((long)fz & (Size - 1));
        double dx = x - fx, dy = y - fy, dz = z - fz;

        double u = Fade(dx), v = Fade(dy), w = Fade(dz);

        int a = perm[xi] + yi, aa = perm[a] + zi, ab = perm[a + 1] + zi;
        int b = perm[xi + 1] + yi, ba = perm[b] + zi, bb = perm[b + 1] + zi;

        double x00 = Lerp(u, Grad(perm[aa], dx, dy, dz), Grad(perm[ba], dx - 1, dy, dz));
        double x10 = Lerp(u, Grad(perm[ab], dx, dy - 1, dz), Grad(perm[bb], dx - 1, dy - 1, dz));
        double x01 = Lerp(u, Grad(perm[aa + 1], dx, dy, dz - 1), Grad(perm[ba + 1], dx - 1, dy, dz - 1));
        double x11 = Lerp(u, Grad(perm[ab + 1], dx, dy - 1, dz - 1), Grad(perm[bb + 1], dx - 1, dy - 1, dz - 1));

        double y0 = Lerp(v, x00, x10);
        double y1 = Lerp(v, x01, x11);
        return (float)Lerp(w, y0, y1);
    }

    private static double Fade(double t)
    {
        return t * t * t * (t * (t * 6 - 15) + 10);
    }

    private static double Lerp(double t, double a, double b)
    {
        return a + t * (b - a);
    }

    private static double Grad(int hash, double x, double y, double z)
    {
        int g = hash % 12;
        return Gradients[g, 0] * x + Gradients[g, 1] * y + Gradients[g, 2] * z;
    }
}
