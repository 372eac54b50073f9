/*
 * Writes a 1 kHz plus 2 kHz two-tone signal between silence blocks.
 */
namespace WfmGeneration
{
    internal partial class Program
    {
        private class PolarityWaveform : WaveformDescr
        {
            public PolarityWaveform(string baseName)
                : base(baseName, baseName)
            {
            }

            public override void GenerateSignal(SignalGenerator gen, int bitDepth)
            {
                double maxAmpl = MaxAmpl(bitDepth);
                gen.AddSilence();
                gen.GenerateMultitone(LengthInSec,
                    new[] { 1000.0, 2000.0 }, new[] { maxAmpl * 0.5, maxAmpl * 0.5 }, new[] { 0.0, -0.25 });
                gen.AddSilence();
            }
        }
    }
}
