/*
 * Yields frequencies from a 40-entry table scaled per decade. The endless inner sequence is
 * trimmed by the public method to a range widened by 2%.
 */
using System;
using System.Collections.Generic;

namespace WfmGeneration
{
  class IsoFreq
  {
    static IEnumerable<double> IncreasingIsoBaseSeries (int decade, int series)
    {
      // Series 10 gives step 4, so each decade yields 100, 125, 160 ... 800 before scaling.
      int increment = 40 / series;
      for (;; ++decade)
      {
        // Decade 3 scales by 10, giving 1000 to 9500.
        double multiplier = Math.Pow (10, decade - 2);
        for (int index = 0; index < 40; index += increment)
        {
          yield return r40Table [index] * multiplier;
        }
      }
    }

    public static IEnumerable<double> IncreasingIsoSeries(
      double f0, double f1, int series, int divisor)
    {
      // Widening keeps a bound that equals a table value.
      f0 *= 0.98;
      f1 *= 1.02;
      int decade = (int)Math.Floor (Math.Log10 (f0));
      var e = IncreasingIsoBaseSeries (decade, series).GetEnumerator ();

      do
      {
        e.MoveNext ();
      } while (e.Current < f0);
      while (e.Current < f1)
      {
        yield return e.Current;
        // Divisor 2 keeps every second value.
        for (int i = 0; i < divisor; ++i)
        {
          e.MoveNext ();
        }
      }
    }

    static int[] r40Table = new int [40]
    {
      100, 106, 112, 118, 125, 132, 140, 150, 160, 170,
      180, 190, 200, 212, 224, 236, 250, 265, 280, 300,
      315, 335, 355, 375, 400, 425, 450, 475, 500, 530, 
      560, 600, 630, 670, 710, 750, 800, 850, 900, 950
    };
  }
}
