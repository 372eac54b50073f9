/*
 * Describes a two-tone signal at 12460 and 12540 Hz, 80 Hz apart, each at half of MaxAmpl so their
 * sum peaks within it, framed by AddSilence padding. The base name doubles as display name.
 */
namespace WfmGeneration
{
    internal partial class Program
    {
        private class DfdWaveform : WaveformDescr
        {
            public DfdWaveform(string baseName)
                : base(baseName, baseName)
            {
            }

            public override void GenerateSignal(SignalGenerator gen, int bitDepth)
            {
                double maxAmpl = MaxAmpl(bitDepth);
                gen.AddSilence();
                gen.GenerateMultitone(LengthInSec,
                    new[] { 12460.0, 12540.0 }, new[] { maxAmpl * 0.5, maxAmpl * 0.5 });
                gen.AddSilence();
            }
        }
    }
}
