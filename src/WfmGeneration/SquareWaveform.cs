/*
 * Writes a square wave of roughly 1 kHz at MaxAmpl between silence blocks.
 */
using System;

namespace WfmGeneration
{
    internal partial class Program
    {
        private class SquareWaveform : WaveformDescr
        {
            public SquareWaveform(string baseName)
                : base(baseName, baseName)
            {
            }

            public override void GenerateSignal(SignalGenerator gen, int bitDepth)
            {
                // Half of a 1 ms period in whole samples: 48000 Hz gives 24, while 44100 Hz gives
                // round(22.05) = 22, which is about 1002 Hz.
                int samplesPerHalfCycle = (int)Math.Round((gen.SampleRate / 1000.0) / 2.0);
                gen.AddSilence();
                gen.GenerateSquare(LengthInSec, samplesPerHalfCycle, MaxAmpl(bitDepth));
                gen.AddSilence();
            }
        }
    }
}
