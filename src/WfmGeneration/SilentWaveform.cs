/*
 * Describes digital silence whose dither choice is exposed through the DitherType override, so
 * anything reading DitherType, including the base MaxAmpl, sees the per-instance setting instead
 * of the triangular default.
 */
namespace WfmGeneration
{
    internal partial class Program
    {
        private class SilentWaveform : WaveformDescr
        {
            private readonly double _length;
            private readonly Dither _ditherType;

            public SilentWaveform(string baseName, string displayName, Dither ditherType)
                : base(baseName, displayName)
            {
                _ditherType = ditherType;
                // base.LengthInSec calls the base getter directly, giving the 30 s default; the
                // four-argument constructor then overwrites it with its own length.
                _length = base.LengthInSec;
            }

            public SilentWaveform(string baseName, string displayName, Dither ditherType, double lengthInSec)
                : this(baseName, displayName, ditherType)
            {
                _length = lengthInSec;
            }

            public override Dither DitherType
            {
                get
                {
                    return _ditherType;
                }
            }

            public override void GenerateSignal(SignalGenerator gen, int bitDepth)
            {
                // The body is LengthInSec of silence framed by the same AddSilence padding other
                // descriptors use.
                gen.AddSilence();
                gen.Silence(LengthInSec);
                gen.AddSilence();
            }

            public override double LengthInSec
            {
                get
                {
                    return _length;
                }
            }
        }
    }
}
