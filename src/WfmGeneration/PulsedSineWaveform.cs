/*
 * Describes a sine pulsed by cycle counts. After one leading AddSilence call, GeneratePulsedSine
 * writes the LengthInSec span from the frequency, on and off cycle counts, low ratio and start
 * flag kept by the constructor, scaled to MaxAmpl.
 */
namespace WfmGeneration
{
    internal partial class Program
    {
        private class PulsedSineWaveform : WaveformDescr
        {
            /// <summary>
            /// loRatio defaults to 0.0 and startsLow to true; callers that need different values
            /// pass them explicitly.
            /// </summary>
            public PulsedSineWaveform(string baseName, string displayName,
                double freq, int cyclesOn, int cyclesOff, double loRatio = 0.0, bool startsLow = true)
                : base(baseName, displayName)
            {
                _freq = freq;
                _cyclesOn = cyclesOn;
                _cyclesOff = cyclesOff;
                _loRatio = loRatio;
                _startsLow = startsLow;
            }

            public override void GenerateSignal(SignalGenerator gen, int bitDepth)
            {
                gen.AddSilence();
                // Only leading padding is added here, and bitDepth is passed along with
                // MaxAmpl(bitDepth).
                gen.GeneratePulsedSine(LengthInSec, bitDepth, _freq,
                    _cyclesOn, _cyclesOff, MaxAmpl(bitDepth), _loRatio, _startsLow);
            }

            private readonly double _freq;
            private readonly int _cyclesOn;
            private readonly int _cyclesOff;
            private readonly double _loRatio;
            private readonly bool _startsLow;
        }

    }
}
