using System;

// Amounts are (value, index) pairs meaning value x 1000^index, with value below 1000.
public static class MathfExpand
{
    // The index of the last ADD's sum.
    public static int ADDIndex;

    public static float ADD(float value, int index, float addValue, int addIndex)
    {
        double sum = Amount(value, index) + Amount(addValue, addIndex);
        ADDIndex = 0;
        while (sum >= 1000)
        {
            sum /= 1000;
            ADDIndex++;
        }
        return (float)sum;
    }

    public static double Amount(float value, int index)
    {
        return value * Math.Pow(1000, index);
    }
}
