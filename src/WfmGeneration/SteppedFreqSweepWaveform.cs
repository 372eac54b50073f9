/*
 * Produces a stepped-frequency sweep: a 997 Hz pilot tone, then one tone per ISO-series frequency
 * from 20 Hz to 20 kHz, all at one amplitude, between silence blocks. Step durations come from
 * ComputeStepLength. LengthInSec walks the same series through the same function, so the generator
 * buffer it sizes matches what GenerateSignal writes.
 */
using System;

namespace WfmGeneration
{
    internal partial class Program
    {
        private class SteppedFreqSweepWaveform : WaveformDescr
        {
            public SteppedFreqSweepWaveform(string baseName, string displayName, 
                double amplDbfs, int isoSeries, int isoDivisor, SteppedSweepSpeed speed = SteppedSweepSpeed.Fast)
                : base(baseName, displayName)
            {
                _amplDbfs = amplDbfs;
                _isoSeries = isoSeries;
                _isoDivisor = isoDivisor;
                _speed = speed;
            }

            /// <summary>
            /// Slow speed uses 3 s for every step, while Fast uses 3 s for the first point, 2 s up
            /// to 80 Hz and 1 s above; the 80.01 bound means a computed 80 with rounding error
            /// still gets 2 s.
            /// </summary>
            private double ComputeStepLength(bool isFirstPoint, double freq)
            {
                if (_speed == SteppedSweepSpeed.Slow)
                {
                    return 3.0;
                }

                return isFirstPoint ? 3.0 : ((freq < 80.01) ? 2.0 : 1.0);
            }

            public override void GenerateSignal(SignalGenerator gen, int bitDepth)
            {
                // For example, -20 dBFS gives 0.1, which is then capped at MaxAmpl for the bit
                // depth.
                double ampl = Math.Min(Math.Pow(10.0, _amplDbfs / 20.0), MaxAmpl(bitDepth));
                const double PilotFrequency = 997.0;
                gen.AddSilence();
                gen.Generate(PilotToneLengthSec, PilotFrequency, ampl);

                bool firstPoint = true;
                foreach (double freq in IsoFreq.IncreasingIsoSeries(20.0, 20000.0, _isoSeries, _isoDivisor))
                {
                    double length = ComputeStepLength(firstPoint, freq);
                    firstPoint = false;

                    gen.Generate(length, freq, ampl);
                }
                gen.AddSilence();
            }

            public override double LengthInSec
            {
                get
                {
                    double result = PilotToneLengthSec;

                    bool firstPoint = true;
                    foreach (double freq in IsoFreq.IncreasingIsoSeries(20.0, 20000.0, _isoSeries, _isoDivisor))
                    {
                        result += ComputeStepLength(firstPoint, freq);
                        firstPoint = false;
                    }

                    return result;
                }
            }

            private readonly double _amplDbfs;
            private readonly int _isoSeries;
            private readonly int _isoDivisor;
            private readonly SteppedSweepSpeed _speed;
        }
    }
}
