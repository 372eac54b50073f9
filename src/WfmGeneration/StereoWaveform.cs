/*
 * Describes per-channel sines where each channel has its own frequency, level and phase.
 * GenerateSignal turns each level into a capped linear amplitude and each phase into a fraction of
 * a cycle, then calls Generate with the frequency array as given.
 */
using System;

namespace WfmGeneration
{
    internal partial class Program
    {
        private class StereoWaveform : WaveformDescr
        {
            public StereoWaveform(string baseName, string displayName,
                double[] freq, double[] amplDbfs, double[] phase)
                : base(baseName, displayName)
            {
                _freq = freq;
                _amplDbfs = amplDbfs;
                _phase = phase;
            }

            public override void GenerateSignal(SignalGenerator gen, int bitDepth)
            {
                double maxAmpl = MaxAmpl(bitDepth);
                var ampls = new double[gen.NumChannels];
                var phase = new double[gen.NumChannels];
                // Reads _amplDbfs and _phase by channel index, so both need at least NumChannels
                // entries. A phase of 180° becomes 0.5 of a cycle, which inverts the second
                // channel in the catalogue's polarity entries.
                for (int ch = 0; ch < gen.NumChannels; ch++)
                {
                    ampls[ch] = Math.Min(Math.Pow(10.0, _amplDbfs[ch] / 20.0), maxAmpl);
                    phase[ch] = _phase[ch] / 360.0;
                }

                gen.AddSilence();
                gen.Generate(LengthInSec, _freq, ampls, phase);
                gen.AddSilence();
            }

            private readonly double[] _freq;
            private readonly double[] _amplDbfs;
            private readonly double[] _phase;
        }
    }
}
