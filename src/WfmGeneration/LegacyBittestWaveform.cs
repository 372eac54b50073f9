/*
 * Produces the generator's bit test signal for LengthInSec at the target bit depth.
 */
namespace WfmGeneration
{
    internal partial class Program
    {
        private class LegacyBittestWaveform : WaveformDescr
        {
            public LegacyBittestWaveform(string baseName, string displayName)
                : base(baseName, displayName)
            {
            }

            public override void GenerateSignal(SignalGenerator gen, int bitDepth)
            {
                gen.GenerateBittest(LengthInSec, bitDepth);
            }

            public override Dither DitherType
            {
                // Any value other than Triangular makes WfmConstructor quantize with
                // ProcessBitExact, so these samples are not dithered.
                get { return Dither.None; }
            }
        }
    }
}
