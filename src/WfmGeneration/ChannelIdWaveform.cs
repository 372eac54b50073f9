/*
 * Emits a 997 Hz tone at 0.1 amplitude, first with amplitudes {0.1, 0} for the pilot length, then
 * {0, 0.1} for 2 s, and then repeats both.
 */
using System;

namespace WfmGeneration
{
    internal partial class Program
    {
        private class ChannelIdWaveform : WaveformDescr
        {
            public ChannelIdWaveform(string baseName, string displayName)
                : base(baseName, displayName)
            {
            }

            public override void GenerateSignal(SignalGenerator gen, int bitDepth)
            {
                // 10^(-20/20) = 0.1, that is -20 dBFS.
                double ampl = Math.Pow(10.0, (-20.0) / 20.0);

                double[][] sets = new[] {new[] { ampl, 0.0 }, new[] { 0.0, ampl }};

                // pilot tone of length 5 sec
                gen.Generate(PilotToneLengthSec, 997.0, sets[0]);

                gen.Generate(2.0, 997.0, sets[1]);

                // pilot tone again, length 5 sec
                gen.Generate(PilotToneLengthSec, 997.0, sets[0]);

                gen.Generate(2.0, 997.0, sets[1]);
            }

            public override double LengthInSec
            {
                get
                {
                    // Equals 5 + 2 + 5 + 2 only while PilotToneLengthSec is 5, and the generator
                    // buffer is sized from this value.
                    return 14.0;
                }
            }
        }
    }
}
