/*
 * Describes a noise signal: between two AddSilence paddings, a NoiseGenerator fills the
 * generator's Samples with the Bs noise shape for LengthInSec seconds at the generator's rate,
 * scaled to MaxAmpl for the bit depth.
 */
namespace WfmGeneration
{
    internal partial class Program
    {
        private class BsNoiseWaveform : WaveformDescr
        {
            public BsNoiseWaveform(string baseName, string displayName)
                : base(baseName, displayName)
            {
            }

            public override void GenerateSignal(SignalGenerator gen, int bitDepth)
            {
                gen.AddSilence();
                _noiseGenerator.Generate(NoiseShape.Bs, gen.Samples,
                                         gen.SampleRate, LengthInSec, MaxAmpl(bitDepth));
                gen.AddSilence();
            }

            private readonly NoiseGenerator _noiseGenerator = new NoiseGenerator();
        }
    }
}
