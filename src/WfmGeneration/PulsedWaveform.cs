/*
 * Describes a loop in which a fixed-level tone sounds twice, exactly one loop length apart, inside
 * a file two loops long, with silence everywhere else.
 */
using System;

namespace WfmGeneration
{
    internal partial class Program
    {
        private class PulsedWaveform : WaveformDescr
        {
            public PulsedWaveform(string baseName, double freq,
                double loopLength, double onTime, double onDuration)
                : base(baseName)
            {
                _freq = freq;
                _loopLength = loopLength;
                _onTime = onTime;
                _onDuration = onDuration;
            }

            public override void GenerateSignal(SignalGenerator gen, int bitDepth)
            {
                // 10^(-20/20) gives 0.1 linear, the same for every instance and not capped by
                // MaxAmpl.
                double ampl = Math.Pow(10.0, (-20.0) / 20.0);
                var ampls = new[] { ampl };

                // The five spans sum to 2 × _loopLength, matching LengthInSec: for loop 15, onTime
                // 5 and duration 2 they are 5 s silence, 2 s tone, 13 s silence, 2 s tone, 8 s
                // silence, 30 s in all. onTime + onDuration must not exceed _loopLength, or the
                // last span becomes negative.
                gen.Silence(_onTime);
                gen.Generate(_onDuration, _freq, ampls);
                gen.Silence(_loopLength - _onDuration);
                gen.Generate(_onDuration, _freq, ampls);
                gen.Silence(_loopLength - _onTime - _onDuration);
            }

            public override double LengthInSec
            {
                get
                {
                    return _loopLength * 2;
                }
            }

            private readonly double _freq;
            private readonly double _loopLength;
            private readonly double _onTime;
            private readonly double _onDuration;
        }
    }
}
