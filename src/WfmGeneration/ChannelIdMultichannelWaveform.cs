/*
 * Describes simultaneous tones whose frequencies depend on the channel index. GenerateSignal
 * builds one frequency pair per channel of the generator and pairs it with a single amplitude
 * list, converted from dB in the constructor and shared by every channel. The result is written
 * between two AddSilence paddings.
 */
using System;

namespace WfmGeneration
{
    internal partial class Program
    {
        private class ChannelIdMultichannelWaveform : WaveformDescr
        {
            public ChannelIdMultichannelWaveform(string baseName, string displayName, double[] ampls)
                : base(baseName, displayName)
            {
                _rawAmpl = new double[ampls.Length];
                for (int i = 0; i < ampls.Length; i++)
                {
                    _rawAmpl[i] = Math.Pow(10.0, ampls[i] / 20.0);
                }
            }

            public override void GenerateSignal(SignalGenerator gen, int bitDepth)
            {
                var freq = new double[gen.NumChannels][];

                // Channel ch gets (ch+1)×1000 Hz and 51+ch Hz, so channel 0 has 1000 and 51 Hz and
                // channel 2 has 3000 and 53 Hz.
                for (int ch = 0; ch < gen.NumChannels; ch++)
                {
                    freq[ch] = new[] {((ch + 1) * 1000.0), (51.0 + ch) };
                }

                gen.AddSilence();
                gen.GenerateMultitone(LengthInSec, freq, _rawAmpl);
                gen.AddSilence();
            }

            private readonly double[] _rawAmpl;
        }
    }
}
