/*
 * Abstract base of every test-signal descriptor: subclasses write their samples into a
 * SignalGenerator through GenerateSignal and may override the 30 s length and triangular dither
 * defaults. MaxAmpl reads the virtual DitherType, so a subclass's dither choice also moves its
 * amplitude ceiling. ToString returns DisplayName.
 */
using System;

namespace WfmGeneration
{
    internal partial class Program
    {
        internal abstract class WaveformDescr
        {
            public abstract void GenerateSignal(SignalGenerator gen, int bitDepth);

            protected const double PilotToneLengthSec = 5;

            protected WaveformDescr(string baseName, string displayName = "")
            {
                DisplayName = displayName;
                BaseName = baseName;
            }

            public string BaseName { get; private set; }
            public string DisplayName { get; private set; }

            public override string ToString()
            {
                return DisplayName;
            }

            public virtual Dither DitherType
            {
                get { return Dither.Triangular; }
            }

            public virtual double LengthInSec
            {
                get { return 30.0; }
            }

            public double CurrentSampleRate { get; set; }

            protected double MaxAmpl(int bitDepth)
            {
                // Largest positive code at this depth, lowered by one code with triangular dither;
                // at 24 bits with triangular dither this gives 8388607 - 1 + 0.5 = 8388606.5.
                double value = (1 << (bitDepth - 1)) - 1;

                switch (DitherType)
                {
                    case Dither.Triangular:
                        value -= 1.0;
                        break;
                    case Dither.None:
                        break;
                }

                value += 0.5;     // Effective range is [ -2^Bits, 2^Bits - 1 )

                // Need to account for the differences in quantisation
                double retVal = value / (0x7FFFFF / Math.Pow(2.0, 24 - bitDepth));
                return Math.Min(retVal, 1.0);
            }
        }
    }
}
