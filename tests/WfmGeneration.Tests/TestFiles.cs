/*
 * Shared helpers for the tests: TempFolder gives each test a fresh current folder and removes it
 * afterwards, and Wav.Read decodes a written WAV file while asserting its header fields against
 * the expected channels, rate and depth.
 */
using System;
using System.IO;
using System.Text;
using Xunit;

// The command-line jobs change the current folder and the window tests share one display.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WfmGeneration.Tests
{
    /// <summary>
    /// A new folder, made the current folder until it is deleted.
    /// </summary>
    internal sealed class TempFolder : IDisposable
    {
        /// <summary>
        /// Captured by the field initializer before the constructor switches folders, so Dispose
        /// can return to it.
        /// </summary>
        private readonly string _previous = Directory.GetCurrentDirectory();

        public TempFolder()
        {
            // A GUID in "N" form gives 32 hex digits without hyphens as the folder name.
            Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path);
            Directory.SetCurrentDirectory(Path);
        }

        public string Path { get; private set; }

        public void Dispose()
        {
            // The current folder is moved back first because Windows will not delete a directory
            // that is a process's current folder; the recursive delete then removes everything the
            // test wrote.
            Directory.SetCurrentDirectory(_previous);
            Directory.Delete(Path, true);
        }
    }

    internal static class Wav
    {
        /// <summary>
        /// Checks the RIFF/WAVE_FORMAT_EXTENSIBLE header and returns the samples of each channel.
        /// </summary>
        public static int[][] Read(string path, int channels, int sampleRate, int bitDepth)
        {
            byte[] b = File.ReadAllBytes(path);
            // Bytes per sample, rounded up: 16 → 2, 20 → 3, 24 → 3, 32 → 4.
            int bytes = (bitDepth + 7) / 8;
            Assert.Equal("RIFF", Encoding.ASCII.GetString(b, 0, 4));
            Assert.Equal(b.Length - 8, BitConverter.ToInt32(b, 4));
            Assert.Equal("WAVEfmt ", Encoding.ASCII.GetString(b, 8, 8));
            // A 40-byte fmt chunk with tag 0xFFFE is the extensible layout; both the
            // bits-per-sample field at 34 and the valid-bits field at 38 must equal the depth.
            Assert.Equal(40, BitConverter.ToInt32(b, 16));
            Assert.Equal(0xFFFE, BitConverter.ToUInt16(b, 20));
            Assert.Equal(channels, BitConverter.ToUInt16(b, 22));
            Assert.Equal(sampleRate, BitConverter.ToInt32(b, 24));
            Assert.Equal(sampleRate * channels * bytes, BitConverter.ToInt32(b, 28));
            Assert.Equal(channels * bytes, BitConverter.ToUInt16(b, 32));
            Assert.Equal(bitDepth, BitConverter.ToUInt16(b, 34));
            Assert.Equal(bitDepth, BitConverter.ToUInt16(b, 38));
            // The data chunk starts at 60, with its size at 64 and samples from 68. An IART chunk
            // must follow it after padding to an even length, e.g. 3 data bytes put IART at 72.
            Assert.Equal("data", Encoding.ASCII.GetString(b, 60, 4));
            int length = BitConverter.ToInt32(b, 64);
            Assert.Equal("IART", Encoding.ASCII.GetString(b, 68 + length + length % 2, 4));

            int frames = length / (channels * bytes);
            var samples = new int[channels][];
            for (int ch = 0; ch < channels; ch++)
            {
                samples[ch] = new int[frames];
                for (int i = 0; i < frames; i++)
                {
                    // Frames are interleaved: with 2 channels of 2 bytes, frame 1 channel 1 starts
                    // at 68 + 3 × 2 = 74.
                    int pos = 68 + (i * channels + ch) * bytes;
                    int value = 0;
                    for (int k = 0; k < bytes; k++)
                    {
                        value |= b[pos + k] << (8 * k);
                    }
                    // sign-extend from the container, then drop the low padding bits (20 bit)
                    value = (value << (32 - 8 * bytes)) >> (32 - 8 * bytes);
                    // For 20 bits in 3 bytes: shift left 8 and arithmetically right 8 to
                    // sign-extend, then shift right 4 more.
                    samples[ch][i] = value >> (8 * bytes - bitDepth);
                }
            }
            return samples;
        }
    }
}
