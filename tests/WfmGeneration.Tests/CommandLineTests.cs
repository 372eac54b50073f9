/*
 * Exercises the program's command-line side. Two tests call the waveform constructor directly, the
 * way the /all and /bluray /silence jobs do. One test runs the /short job end to end, and one
 * checks the /help text. Each file-writing test runs inside a TempFolder, so relative output paths
 * such as "48\" land in a throwaway current folder. Every written file is decoded with Wav.Read,
 * which also checks its header, before sample counts, levels and MD5 listing lines are compared.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Threading;
using Xunit;

namespace WfmGeneration.Tests
{
    public class CommandLineTests
    {
        /// <summary>
        /// Reaches the program's non-public static Main by reflection and passes the arguments as
        /// its single string-array parameter; an exception thrown inside Main arrives wrapped in a
        /// TargetInvocationException.
        /// </summary>
        private static void Main(params string[] args)
        {
            typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args });
        }

        [Fact]
        public void All_WritesStereoAndMonoWaveformsIntoTheCurrentFolder()
        {
            using (new TempFolder())
            {
                // as /all does, at its first rate and bit depth, then for the mono list
                new Program.WfmConstructor(44100, 16, 2).MakeWfm(Program.Waveforms.Single(d => d.BaseName == "Channel_ID_2"), "");
                new Program.WfmConstructor(48000, 24, 1).MakeWfm(Program.MonoWaveforms[0], "");

                int[][] stereo = Wav.Read("Channel_ID_2_44k.16_2.wav", 2, 44100, 16);
                // The stereo file holds 14 seconds, so each channel has 14 × 44100 = 617400
                // frames.
                Assert.Equal(14 * 44100, stereo[0].Length);
                Assert.True(stereo[0].Take(5 * 44100).Max() > 3000);    // pilot on the left channel only
                // The right channel is allowed magnitude 1 rather than exactly 0, leaving room for
                // one quantizing step.
                Assert.True(stereo[1].Take(5 * 44100).Max() <= 1);
                Assert.Equal(30 * 48000, Wav.Read("Channel_ID_5.1-1_48k.24_1.wav", 1, 48000, 24)[0].Length);
            }
        }

        [Fact]
        public void Bluray_WithSilence_WritesSurroundedWaveformAndItsMd5()
        {
            using (new TempFolder())
            {
                // as /bluray /silence does for one member at 48 kHz
                Directory.CreateDirectory("48\\");
                Program.WaveformDescr descr = Program.AdvancedWaveforms[0];
                descr.CurrentSampleRate = 48000;
                new Program.WfmConstructor(48000, 24, 1, true).MakeWfm(descr, "48\\", true);

                string file = Path.Combine("48\\", "Channel_ID_1_48k.24_1.wav");
                int[] samples = Wav.Read(file, 1, 48000, 24)[0];
                // The file is 32 seconds long. The first and last second may hold only values of
                // magnitude up to 1, while the second second must peak above 100000 on the 24-bit
                // scale, whose top is 8388607.
                Assert.Equal(32 * 48000, samples.Length);
                Assert.True(samples.Take(48000).Concat(samples.Skip(31 * 48000)).All(s => Math.Abs(s) <= 1));
                Assert.True(samples.Skip(48000).Take(48000).Max() > 100000);
                // The folder's listing has exactly one line: the file name, its MD5 as uppercase
                // hex, and a trailing bar.
                Assert.Equal(new[] { Path.GetFileName(file) + "|" + Md5(file) + "|" },
                             File.ReadAllLines(Path.Combine("48\\", "WaveformMD5s.txt")));
            }
        }

        [Fact]
        public void Short_WritesFourFilesPerRateWithTheirFullMd5s()
        {
            using (new TempFolder())
            {
                Main("/short");

                foreach (int fs in new[] { 48000, 96000, 192000 })
                {
                    // One folder per rate, named by its kilohertz, e.g. 96000 gives "96\".
                    string folder = (fs / 1000) + "\\";
                    string[] lines = File.ReadAllLines(Path.Combine(folder, "WaveformMD5s.txt"));
                    // The listing has one line per short waveform, in the same order as
                    // ShortWaveforms.
                    Assert.Equal(Program.ShortWaveforms.Length, lines.Length);
                    for (int i = 0; i < lines.Length; i++)
                    {
                        Program.WaveformDescr descr = Program.ShortWaveforms[i];
                        descr.CurrentSampleRate = fs;
                        string name = string.Format("{0}_{1}k.24_1.wav", descr.BaseName, fs / 1000);
                        string file = Path.Combine(folder, name);
                        Assert.Equal(name + "|" + Md5(file) + "|", lines[i]);
                        // The frame count is the description's length in seconds times the rate,
                        // truncated to int.
                        Assert.Equal((int)(descr.LengthInSec * fs), Wav.Read(file, 1, fs, 24)[0].Length);
                    }
                }
            }
        }

        [Fact]
        public void Help_PrintsTheUsage()
        {
            TextWriter console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                // on a thread of its own: the quit that Application.Exit posts would end the window tests' dialogs
                var thread = new Thread(() => Main("/help"));
                thread.Start();
                thread.Join();
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Equal("Usage: WfmGeneration [/all]" + Environment.NewLine +
                         "       WfmGeneration [/bluray] [/silence]" + Environment.NewLine, output.ToString());
        }

        /// <summary>
        /// Hashes the whole file and joins the bytes as two uppercase hex digits each, e.g. byte 10
        /// gives "0A", which is the form the listing lines are compared against.
        /// </summary>
        private static string Md5(string file)
        {
            using (var md5 = MD5.Create())
            {
                return string.Concat(md5.ComputeHash(File.ReadAllBytes(file)).Select(b => b.ToString("X2")));
            }
        }
    }
}
