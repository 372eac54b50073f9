using System;

namespace WfmGeneration
{
    internal partial class Program
    {
        private class SteppedFrequencyVariableSpeed : WaveformDescr
        {
            public SteppedFrequencyVariableSpeed(string baseName, double amplDbfs, int isoSeries, int isoDivisor, bool isShort = false)
                : base(baseName)
            {
                _amplDbfs = amplDbfs;
                _isoSeries = isoSeries;
                _isoDivisor = isoDivisor;
                _isShort = isShort;
            }

            public override void GenerateSignal(SignalGenerator gen, int bitDepth)
            {
                double ampl = Math.Min(Math.Pow(10.0, _amplDbfs / 20.0), MaxAmpl(bitDepth));
                const double PilotFrequency = 997.0;
                gen.AddSilence();
                gen.Generate(PilotToneLengthSec, PilotFrequency, ampl);
                // The upper limit is half of CurrentSampleRate. The number of steps, and so the
                // file length, therefore grows with the sample rate.
                foreach (double freq in IsoFreq.IncreasingIsoSeries(20.0, CurrentSampleRate / 2.0, _isoSeries, _isoDivisor))
                {
                    double length = ComputeStepLength(freq, _isShort);

                    gen.Generate(length, freq, ampl);
                }
                gen.AddSilence();
            }

            public override double LengthInSec
            {
                get
                {
                    double totalLength = PilotToneLengthSec;

                    // This must use the same series and the same CurrentSampleRate as
                    // GenerateSignal, or the reported length will not match the samples.
                    foreach (double freq in IsoFreq.IncreasingIsoSeries(20.0, CurrentSampleRate / 2.0, _isoSeries, _isoDivisor))
                    {
                        totalLength += ComputeStepLength(freq, _isShort);
                    }

                    return totalLength;
                }
            }

            /// <summary>
            /// Compute step length.
            /// This controls the acquisition speed.
            /// Longer gives a more accurate answer, but shorter is faster.
            /// TelviRix has a minimum time between analyses and a minimum number of points required.
            /// This puts limits on what can be achieved for achieving manageable file sized ( 1 hr or less ).
            /// 
            /// At low frequencies, it would be nice to use the same number of cycles at all frequencies,
            /// and so have constant time spent in the analysis buffer. This is possible on SinAD instruments,
            /// but not on TelviRix instruments, which have a minimum time constraint.
            /// 
            /// Before we reduced the file length, we could have 4 points per decade and 30 second steps below
            /// 40 Hz, 2 sec steps between 40 and 80 and 1 second steps above that while maintaining near constant
            /// time spent in the analysis buffer.
            /// 
            /// Now, we are forced to use varying lengths at low frequency.
            /// We are now using 3 sec below 40, 2 sec between 40 and 140 and 1 sec steps above that.
            /// </summary>
            private static double ComputeStepLength(double freq, bool isShort)
            {
                // Short mode uses 2 s up to 25 Hz, 1.5 s up to 80 Hz, 1 s up to 160 Hz and 0.75 s
                // above. The 0.01 margins keep series values computed slightly above a nominal
                // frequency in the lower group.
                if (isShort)
                {
                    if (freq < 25.01)
                    {
                        return 2.0;
                    }

                    if (freq <= 80.01)
                    {
                        return 1.5;
                    }

                    return freq <= 160.01 ? 1.0 : 0.75;
                }

                // Unlike short mode, these limits have no margin. A value computed just under 40
                // Hz gets 3 s.
                if (freq < 40.0)
                {
                    return 3.0;
                }
                // Exactly 140 Hz stays in the 2 s group.
                if (freq > 140)
                {
                    return 1.0;
                }

                return 2.0;
            }

            private readonly double _amplDbfs;
            private readonly int _isoSeries;
            private readonly int _isoDivisor;
            private readonly bool _isShort;
        }
    }
}
