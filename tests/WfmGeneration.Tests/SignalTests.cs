/*
 * Checks the signal chain below the windows. It covers WAV writing round-tripped through Wav.Read,
 * dithered and bit-exact quantizing, tone, square and multitone generation, noise shapes judged by
 * simple statistics, and ISO frequency series. Generators are built with a channel count, rate and
 * length in seconds and fill per-channel lists of doubles, which the quantizer turns into integers
 * at a given bit depth.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace WfmGeneration.Tests
{
    public class SignalTests
    {
        [Theory]
        [InlineData(16, 2)]
        [InlineData(20, 2)]
        [InlineData(24, 1)]
        [InlineData(32, 2)]
        public void WavWriter_WritesHeaderAndInterleavedSamplesForEachBitDepth(int bitDepth, int channels)
        {
            // The largest positive value at the depth is computed in long so that 32 bits works:
            // (1L << 31) − 1 = 2147483647, which int arithmetic could not produce; 16 bits gives
            // 32767.
            int max = (int)((1L << (bitDepth - 1)) - 1);
            // Each channel carries the extremes max and −max−1 plus small values of both signs;
            // Take keeps one or two channels.
            var samples = new[] { new[] { max, -1, 1 }, new[] { -max - 1, 0, -2 } }.Take(channels).ToArray();
            using (new TempFolder())
            {
                WavWriter.WriteSamples("x.wav", samples, 44100, bitDepth, true);

                // The file must decode to exactly the written integers, which for 20 bits also
                // checks that values sit in the top bits of a 3-byte container.
                Assert.Equal(samples, Wav.Read("x.wav", channels, 44100, bitDepth));
            }
        }

        [Fact]
        public void Quantizing_DithersAndClipsOrShiftsBitExact()
        {
            var input = new[] { new List<double> { 2.0, -2.0, 0.5 }.Concat(new double[1000]).ToList() };

            int[] dithered = DitherAndQuantize.Process(input, 16)[0];
            // ±2.0 clip symmetrically to ±32767. 0.5 × 32767 = 16383.5 lands within one step of
            // that after dither, and the zeros become −1, 0 or 1 without all staying 0.
            Assert.Equal(new[] { 32767, -32767 }, dithered.Take(2));
            Assert.InRange(dithered[2], 16383, 16385);
            Assert.All(dithered.Skip(3), s => Assert.InRange(s, -1, 1));
            Assert.Contains(dithered.Skip(3), s => s != 0);

            // Bit-exact input holds 32-bit integer values, and the results equal an arithmetic
            // right shift by 32 − depth, e.g. 0x7FFF0000 >> 16 = 0x7FFF and −65536 >> 8 = −256.
            var exact = new[] { new List<double> { 0x7FFF0000, -65536.0, 0.0 } };
            Assert.Equal(new[] { 0x7FFF, -1, 0 }, DitherAndQuantize.ProcessBitExact(exact, 16)[0]);
            Assert.Equal(new[] { 0x7FFF00, -256, 0 }, DitherAndQuantize.ProcessBitExact(exact, 24)[0]);
        }

        [Fact]
        public void Tones_HaveTheirFrequencyLevelAndChannels()
        {
            var gen = new SignalGenerator(2, 48000, 30.0, false);
            Program.Waveforms.Single(d => d.BaseName == "Reference_Level_-6dB").GenerateSignal(gen, 24);
            List<double> left = gen.Samples[0];
            Assert.Equal(30 * 48000, left.Count);
            // −6 dB is 10^(−6/20) ≈ 0.5012 of full scale, matched to 4 decimals.
            Assert.Equal(Math.Pow(10.0, -6.0 / 20.0), left.Max(), 4);
            Assert.Equal(left, gen.Samples[1]);
            // Upward zero crossings count cycles: about 997 per second over 30 s, ±1 for how the
            // tone starts and ends.
            int crossings = Enumerable.Range(1, left.Count - 1).Count(i => left[i - 1] < 0 && left[i] >= 0);
            Assert.InRange(crossings, 997 * 30 - 1, 997 * 30 + 1);

            gen = new SignalGenerator(2, 48000, 30.0, false);
            Program.Waveforms.Single(d => d.BaseName == "Crosstalk_left_only_1k").GenerateSignal(gen, 16);
            Assert.InRange(gen.Samples[0].Max(), 0.999, 1.0);
            Assert.All(gen.Samples[1], s => Assert.Equal(0.0, s));
        }

        [Fact]
        public void Square_KeepsItsLengthAndPerChannelMultitones_StartEachChannelAtItsPhases()
        {
            var gen = new SignalGenerator(1, 48000, 30.0, false);
            Program.Waveforms.Single(d => d.BaseName == "Square").GenerateSignal(gen, 24);
            List<double> square = gen.Samples[0];
            Assert.Equal(30 * 48000, square.Count);
            // 24 samples high then 24 low at 48 kHz is a 48-sample period, i.e. 1000 Hz.
            Assert.Equal(24, square.TakeWhile(s => s > 0).Count());
            Assert.Equal(24, square.Skip(24).TakeWhile(s => s < 0).Count());

            gen = new SignalGenerator(2, 48000, 0.01, false);
            // Row ch lists that channel's tone frequencies, while the amplitudes 0.1 and 0.01
            // apply by position to every channel.
            gen.GenerateMultitone(0.01, new[] { new[] { 1000.0, 51.0 }, new[] { 2000.0, 52.0 } }, new[] { 0.1, 0.01 });
            for (int ch = 0; ch < 2; ch++)
            {
                // The first stored sample equals the sum taken one sample step in, e.g. for
                // channel 0: 0.1·sin(2π·1000/48000) + 0.01·sin(2π·51/48000), to 9 decimals.
                Assert.Equal(0.1 * Math.Sin(2 * Math.PI * (ch + 1) * 1000 / 48000) + 0.01 * Math.Sin(2 * Math.PI * (51 + ch) / 48000),
                             gen.Samples[ch][0], 9);
            }
        }

        [Fact]
        public void Noise_HasTheSpectrumAndPeaksOfItsShape()
        {
            var stats = new Dictionary<NoiseShape, double[]>();
            foreach (NoiseShape shape in Enum.GetValues(typeof(NoiseShape)))
            {
                var samples = new[] { new List<double>() };
                new NoiseGenerator().Generate(shape, samples, 48000, 2.0, 1.0);
                double[] x = samples[0].Skip(48000).ToArray();  // after the filters settle
                double power = x.Average(v => v * v);
                // Divides the mean squared first difference by the power. For independent samples
                // E[(xᵢ − xᵢ₋₁)²] = 2σ², so white noise gives about 2 and noise weighted to low
                // frequencies gives less. The other two figures are peak over RMS and |mean| over
                // RMS.
                double slope = Enumerable.Range(1, x.Length - 1).Average(i => (x[i] - x[i - 1]) * (x[i] - x[i - 1])) / power;
                stats[shape] = new[] { slope, x.Max(Math.Abs) / Math.Sqrt(power), Math.Abs(x.Average()) / Math.Sqrt(power) };
            }

            Assert.InRange(stats[NoiseShape.White][0], 1.8, 2.2);     // flat: successive samples independent
            Assert.InRange(stats[NoiseShape.Pink][0], 0.1, 1.0);      // falling 3 dB/octave
            Assert.InRange(stats[NoiseShape.Iec][0], 0.0, 0.1);       // band-limited above
            Assert.True(stats[NoiseShape.Iec][2] < stats[NoiseShape.Pink][2] / 10);  // and below
            Assert.True(stats[NoiseShape.Iec][1] > 3.5);
            Assert.True(stats[NoiseShape.Bs][1] < 2.5);               // soft-clipped peaks
        }

        [Fact]
        public void IsoSeries_StepsThroughR10AndR20()
        {
            // Every third member of R10 from 20 Hz gives the octave steps shown, and step 1 gives
            // every member. R20 from 20 Hz to 20 kHz covers three decades of 20 steps plus the
            // start, 61 values.
            Assert.Equal(new[] { 20.0, 40, 80, 160, 315, 630, 1250, 2500, 5000, 10000, 20000 },
                         IsoFreq.IncreasingIsoSeries(20.0, 20000.0, 10, 3).ToArray());
            Assert.Equal(new[] { 20.0, 25, 31.5, 40, 50, 63, 80, 100, 125, 160, 200 },
                         IsoFreq.IncreasingIsoSeries(20.0, 200.0, 10, 1).ToArray());
            Assert.Equal(61, IsoFreq.IncreasingIsoSeries(20.0, 20000.0, 20, 1).Count());
        }
    }
}
