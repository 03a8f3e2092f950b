using System;

namespace Autodesk.Civil.Custom.AeccLineDirectionDistance
{

    static class ConvertAngle
    {

    /// <summary>
    /// Converts an angle to packed degrees DDD.MMSSss, the form LineDirDist reads: unit 0 is
    /// radians, 1 decimal degrees, 3 grads. For example 45.5 decimal degrees gives 45.30.
    /// </summary>
    public static double toDegreesMinutesSeconds(double value, int unit)
    {
        double degrees = value;
        if (unit == 0)
            degrees = value * 180.0 / Math.PI;
        else if (unit == 3)
            degrees = value * 0.9;

        // Work on whole seconds, rounded, so that 29.99999 seconds carries into the minutes.
        decimal seconds = Math.Round((decimal)Math.Abs(degrees) * 3600, 6);
        decimal DD = Math.Truncate(seconds / 3600);
        decimal MM = Math.Truncate((seconds - DD * 3600) / 60);
        decimal SS = seconds - DD * 3600 - MM * 60;

        decimal retVal = DD + (MM / 100) + (SS / 10000);
        return Decimal.ToDouble(degrees < 0 ? -retVal : retVal);
    }

    }

}
