/*
 * Produces a stepped level sweep: a -20 dBFS pilot tone at 997 Hz, then a 400 Hz tone stepping
 * from 0 dBFS down to -110 dBFS in 5 dB steps, between silence blocks.
 */
using System;

namespace WfmGeneration
{
    internal partial class Program
    {
        private class SteppedLevelSweepWaveform : WaveformDescr
        {
            private const double StepSizeInDb = 5.0;
            private const double RangeInDb = 110.0;

            public SteppedLevelSweepWaveform(string baseName, string displayName, int numch, bool isShort = false) 
                : base(baseName, displayName)
            {
                _numChannels = numch;
                _isShort = isShort;
            }

            public override void GenerateSignal(SignalGenerator gen, int bitDepth)
            {
                const double pilotAmplDbfs = -20.0;
                const double pilotFrequency = 997.0;
                const double testFrequency = 400.0;

                gen.AddSilence();
                gen.Generate(PilotToneLengthSec, pilotFrequency, Math.Pow(10.0, pilotAmplDbfs / 20.0));

                // Visits 0, -5, ..., -110, which is 23 levels; each level is converted to linear
                // and capped at MaxAmpl.
                for (double amplDbfs = 0; amplDbfs >= -RangeInDb; amplDbfs -= StepSizeInDb)
                {
                    double ampl = Math.Min(Math.Pow(10.0, amplDbfs / 20.0), MaxAmpl(bitDepth));
                    gen.Generate(StepLengthInSec, testFrequency, ampl);
                }
                gen.AddSilence();
            }

            public override double LengthInSec
            {
                // The 23 must equal RangeInDb / StepSizeInDb + 1 from the loop, since the
                // generator is sized from this value; for example, short mode adds 23 × 1.5 = 34.5
                // s to the pilot.
                get {
                    // pilot tone + 23 ( 0, -5, -10 ... -110 ) steps
                    return PilotToneLengthSec + (23 * StepLengthInSec);
                }
            }

            private double StepLengthInSec
            {
                get { return _isShort ? 1.5 : 2.0; }
            }

            private readonly int _numChannels;
            private readonly bool _isShort;
        }
    }
}
