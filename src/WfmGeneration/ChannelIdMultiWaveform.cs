/*
 * Describes a fixed set of simultaneous tones taken from the frequency and dB-level lists given at
 * construction. The constructor turns each level into a linear amplitude (-20 gives 0.1, -40 gives
 * 0.01), and GenerateSignal passes both arrays to GenerateMultitone between AddSilence paddings,
 * with no MaxAmpl cap.
 */
using System;

namespace WfmGeneration
{
    internal partial class Program
    {
        private class ChannelIdMultiWaveform : WaveformDescr
        {
            public ChannelIdMultiWaveform(string baseName, double[] freqs, double[] ampls)
                : base(baseName)
            {
                _freq = freqs;
                _rawAmpl = new double[ampls.Length];
                for(int i = 0; i < ampls.Length; i++)
                {
                    _rawAmpl[i] = Math.Pow(10.0, ampls[i] / 20.0);
                }
            }

            public override void GenerateSignal(SignalGenerator gen, int bitDepth)
            {
                gen.AddSilence();
                gen.GenerateMultitone(LengthInSec, _freq, _rawAmpl);
                gen.AddSilence();
            }

            private readonly double[] _freq;
            private readonly double[] _rawAmpl;
        }
    }
}
