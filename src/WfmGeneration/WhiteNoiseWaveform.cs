/*
 * Describes white noise: between two AddSilence paddings, a NoiseGenerator fills the generator's
 * Samples with the White shape for LengthInSec seconds at the generator's rate, scaled to MaxAmpl.
 */
namespace WfmGeneration
{
    internal partial class Program
    {
        private class WhiteNoiseWaveform : WaveformDescr
        {
            public WhiteNoiseWaveform(string baseName, string displayName)
                : base(baseName, displayName)
            {
            }

            public override void GenerateSignal(SignalGenerator gen, int bitDepth)
            {
                gen.AddSilence();
                _noiseGenerator.Generate(NoiseShape.White, gen.Samples, gen.SampleRate, LengthInSec, MaxAmpl(bitDepth));
                gen.AddSilence();
            }

            private readonly NoiseGenerator _noiseGenerator = new NoiseGenerator();
        }
    }
}
