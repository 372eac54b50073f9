/*
 * Turns a waveform description into a WAV file: it sizes a SignalGenerator from LengthInSec, lets
 * the description fill it, quantizes with or without triangular dither according to DitherType,
 * and writes the file under a name built from rate, bit depth and channel count. It can also
 * append the file's MD5 to a list beside it.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace WfmGeneration
{
    internal partial class Program
    {
        internal class WfmConstructor
        {
            private const string Md5Filename = "WaveformMD5s.txt";

            private readonly int         _sampleRate;
            private readonly int         _bitDepth;
            private readonly int         _numChannels;
            private readonly bool        _surroundWithSilence;
            private readonly string      _filenameSuffix;

            public WfmConstructor(int sampleRate, int bitDepth, int numChannels, bool surroundWithSilence = false)
            {
                _sampleRate = sampleRate;
                _bitDepth = bitDepth;
                // For example, 44100 Hz, 8 bits and 2 channels give "_44k.08_2.wav": the rate is
                // integer-divided by 1000, and bit depths below 10 get a leading zero.
                _filenameSuffix = string.Format("_{0}k.{1}{2}_{3}.wav", sampleRate / 1000, (bitDepth < 10 ? "0" : ""), bitDepth, numChannels);
                _numChannels = numChannels;
                _surroundWithSilence = surroundWithSilence;
            }

            public void MakeWfm(WaveformDescr descr, string folder)
            {
                MakeWfm(descr, folder, false);
            }

            public void MakeWfm(WaveformDescr descr, string folder, bool writeMd5)
            {
                // Forces a collection before the next large sample buffer is allocated.
                GC.Collect();

                string baseName = descr.BaseName;
                // A folder that ends in the separator is joined directly, otherwise one separator
                // is inserted; an empty folder leaves a bare name relative to the current
                // directory.
                string outFile = (folder.Length > 0)
                    ? (folder.EndsWith(Path.DirectorySeparatorChar.ToString()) ? string.Format("{0}{1}{2}", folder, baseName, _filenameSuffix) : string.Format("{0}{1}{2}{3}", folder, Path.DirectorySeparatorChar, baseName, _filenameSuffix))
                    : string.Format("{0}{1}", baseName, _filenameSuffix);

                Console.Write("  {0}:", outFile);

                var gen = new SignalGenerator(_numChannels, _sampleRate, descr.LengthInSec, _surroundWithSilence);

                Console.Write(" Generating");
                descr.GenerateSignal(gen, _bitDepth);

                Console.Write(" Quantizing");
                // Only Dither.Triangular goes through the dithering path; every other value is
                // quantized bit-exact.
                int[][] samples = descr.DitherType == Dither.Triangular
                    ? DitherAndQuantize.Process(gen.Samples, _bitDepth)
                    : DitherAndQuantize.ProcessBitExact(gen.Samples, _bitDepth);

                Console.Write(" Outputting");
                WavWriter.WriteSamples(outFile, samples, gen.SampleRate, _bitDepth, true);

                if (writeMd5)
                {
                    Console.Write(" Calculating MD5");
                    string md5 = CalculateMd5(outFile);
                    Console.Write(" Writing MD5");
                    // For a bare file name GetDirectoryName returns an empty string, and
                    // Path.Combine then places the list in the current directory.
                    WriteMd5(Path.GetDirectoryName(outFile), md5);
                }

                Console.WriteLine();
            }

            private static string CalculateMd5(string filename)
            {
                if (!File.Exists(filename))
                {
                    // A missing file yields an empty string, which WriteMd5 still appends as an
                    // empty line.
                    return "";
                }

                byte[] hashBytes;
                using (var md5 = new MD5CryptoServiceProvider())
                using (var file = new FileStream(filename, FileMode.Open, FileAccess.Read))
                {
                    hashBytes = md5.ComputeHash(file);
                }

                // return converted byte array to string.
                var truncName = Path.GetFileName(filename);
                truncName = string.IsNullOrEmpty(truncName) ? "" : truncName;
                var builder = new StringBuilder(truncName, truncName.Length + hashBytes.Length + 2);
                builder.Append('|');
                // The line reads the file name, '|', 32 uppercase hex digits for the 16-byte hash,
                // then '|'.
                foreach (var t in hashBytes)
                {
                    builder.Append(t.ToString("X2"));
                }

                builder.Append('|');
                return builder.ToString();
            }

            private static void WriteMd5(string directory, string md5)
            {
                string md5Filename = Path.Combine(directory, Md5Filename);
                // Opened in append mode and created if absent, so each call adds one line after
                // any earlier ones.
                using (var writer = new StreamWriter(md5Filename, true))
                {
                    // Write a line of text to the file
                    writer.WriteLine(md5);
                }
            }
        }
    }
}
