using System;
using System.Numerics;

public static class NumberUtils {
    /// <summary>
    /// The fraction is kept to six places.
    /// </summary>
    private const long SCALE = 1000000;

    /// <summary>
    /// b * f, rounded down.
    /// </summary>
    public static BigInteger Mutifloat(BigInteger b, float f) {
        return b * new BigInteger(Math.Round((double)f * SCALE)) / SCALE;
    }

    /// <summary>
    /// pow to the power exp, for results too big for a float.
    /// </summary>
    public static BigInteger PowBigInt(float pow, int exp) {
        return BigInteger.Pow(new BigInteger(Math.Round((double)pow * SCALE)), exp) / BigInteger.Pow(SCALE, exp);
    }

    public static float DivideToFloat(BigInteger a, BigInteger b) {
        return (float)((double)a / (double)b);
    }
}
