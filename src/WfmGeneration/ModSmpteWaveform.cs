/*
 * Describes a 60 Hz plus 7000 Hz two-tone signal whose amplitudes split MaxAmpl by the given
 * ratio. Ratio 4 gives 0.8 and 0.2 of MaxAmpl, ratio 1 gives 0.5 each, always summing to MaxAmpl.
 */
namespace WfmGeneration
{
    internal partial class Program
    {
        private class ModSmpteWaveform : WaveformDescr
        {
            public ModSmpteWaveform(string baseName, string displayName, double ratio)
                : base(baseName, displayName)
            {
                _ratio = ratio;
            }

            public override void GenerateSignal(SignalGenerator gen, int bitDepth)
            {
                double maxAmpl = MaxAmpl(bitDepth);
                var rawAmpls = new[] { maxAmpl * _ratio / (1.0 + _ratio), maxAmpl / (1.0 + _ratio) };
                gen.AddSilence();
                gen.GenerateMultitone(LengthInSec, new[] { 60.0, 7000.0 }, rawAmpls);
                gen.AddSilence();
            }

            private readonly double _ratio;
        }
    }
}
