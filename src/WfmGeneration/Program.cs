/*
 * Holds the fixed catalogues of test-signal descriptors and the entry point that either opens the
 * window or, given a command-line switch, writes one catalogue in batch. Each batch path builds a
 * WfmConstructor for one sample rate, bit depth and channel count, then hands it every descriptor
 * of an array through MakeWfm. The arrays are static, so the same descriptor instances are reused
 * at every rate; the /bluray and /short paths store the current rate in each descriptor's
 * CurrentSampleRate just before writing it. With no arguments the process runs MainForm with
 * visual styles enabled.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace WfmGeneration
{
    internal partial class Program
    {
        /// <summary>
        /// Stereo catalogue written by /all at every rate and depth. Level arguments are dB values
        /// that descriptors turn into 10^(dB/20), so 0 gives 1.0, -20 gives 0.1 and -60 gives
        /// 0.001, before MaxAmpl caps them. The SNR and dynamic-range pulsed sines differ only in
        /// their low ratio, 0.0 versus 0.001, and both pass false for startsLow, while the two
        /// pulsed sines after the level sweep pass true.
        /// </summary>
        internal static WaveformDescr[] Waveforms = new WaveformDescr[]
        {
            new SingleToneWaveform("Reference_Level_0dB", "Reference Level (0 dB)", 0.0, 997.0, Channel.Both),
            new SingleToneWaveform("Reference_Level_-1dB", "Reference Level (-1 dB)", -1.0, 997.0, Channel.Both),
            new SingleToneWaveform("Reference_Level_-3dB", "Reference Level (-3 dB)", -3.0, 997.0, Channel.Both),
            new SingleToneWaveform("Reference_Level_-6dB", "Reference Level (-6 dB)", -6.0, 997.0, Channel.Both),
            new SingleToneWaveform("Reference_Level_-20dB", "Reference Level (-20 dB)", -20.0, 997.0, Channel.Both),
            new SingleToneWaveform("Reference_Level_-60dB", "Reference Level (-60 dB)", -60.0, 997.0, Channel.Both),
            new SilentWaveform("Silence_dithered", "Silence (Dithered)", Dither.Triangular),
            new SilentWaveform("Silence_undithered", "Silence (Undithered)", Dither.None),
            new PulsedSineWaveform("SNR_1kHz", "SNR (1 kHz)", 997.0, 1994, 1994, 0.0, false),
            new PulsedSineWaveform("DNR_1kHz", "Dynamic Range (1 kHz)", 997.0, 1994, 1994, 0.001, false),
            new ModSmpteWaveform("MOD-SMPTE_1-to-1", "MOD/SMPTE (1:1 ratio)", 1.0),
            new ModSmpteWaveform("MOD-SMPTE_4-to-1", "MOD/SMPTE (4:1 ratio)", 4.0),
            new ModSmpteWaveform("MOD_10-to-1", "MOD (10:1 ratio)", 10.0),
            new DfdWaveform("DFD"),
            new SingleToneWaveform("Crosstalk_left_only_10k", "Crosstalk (9997 Hz, left channel only)", 0.0, 9997.0, Channel.Left),
            new SingleToneWaveform("Crosstalk_right_only_10k", "Crosstalk (9997 Hz, right channel only)", 0.0, 9997.0, Channel.Right),
            new SingleToneWaveform("Crosstalk_both_channels_10k", "Crosstalk (9997 Hz, both channels)", 0.0, 9997.0, Channel.Both),
            new SingleToneWaveform("Crosstalk_left_only_1k", "Crosstalk (997 Hz, left channel only)", 0.0, 997.0, Channel.Left),
            new SingleToneWaveform("Crosstalk_right_only_1k", "Crosstalk (997 Hz, right channel only)", 0.0, 997.0, Channel.Right),
            new SingleToneWaveform("Crosstalk_both_channels_1k", "Crosstalk (997 Hz, both channels)", 0.0, 997.0, Channel.Both),
            new SteppedFreqSweepWaveform("Freq_sweep_sixthOct_0dB", "Frequency Sweep (1/6 oct, 0 dB)", 0.0, 20, 1, SteppedSweepSpeed.Fast),
            new SteppedFreqSweepWaveform("Freq_sweep_sixthOct_-1dB", "Frequency Sweep (1/6 oct, -1 dB)", -1.0, 20, 1, SteppedSweepSpeed.Fast),
            new SteppedFreqSweepWaveform("Freq_sweep_sixthOct_-20dB", "Frequency Sweep (1/6 oct, -20 dB)", -20.0, 20, 1, SteppedSweepSpeed.Fast),
            new SteppedFreqSweepWaveform("Freq_sweep_thirdOct_0dB", "Frequency Sweep (1/3 oct, 0 dB)", 0.0, 10, 1, SteppedSweepSpeed.Fast),
            new SteppedFreqSweepWaveform("Freq_sweep_thirdOct_-1dB", "Frequency Sweep (1/3 oct, -1 dB)", -1.0, 10, 1, SteppedSweepSpeed.Fast),
            new SteppedFreqSweepWaveform("Freq_sweep_thirdOct_-20dB", "Frequency Sweep (1/3 oct, -20 dB)", -20.0, 10, 1, SteppedSweepSpeed.Fast),
            new SteppedFreqSweepWaveform("Freq_sweep_oneOct_0dB", "Frequency Sweep (1/1 oct, 0 dB)", 0.0, 10, 3, SteppedSweepSpeed.Fast),
            new SteppedFreqSweepWaveform("Freq_sweep_oneOct_-1dB", "Frequency Sweep (1/1 oct, -1 dB)", -1.0, 10, 3, SteppedSweepSpeed.Fast),
            new SteppedFreqSweepWaveform("Freq_sweep_oneOct_-20dB", "Frequency Sweep (1/1 oct, -20 dB)", -20.0, 10, 3, SteppedSweepSpeed.Fast),
            new SteppedFreqSweepWaveform("Slow_freq_sweep_sixthOct_0dB", "Frequency Sweep (1/6 oct, 0 dB, slow)", 0.0, 20, 1, SteppedSweepSpeed.Slow),
            new SteppedFreqSweepWaveform("Slow_freq_sweep_sixthOct_-1dB", "Frequency Sweep (1/6 oct, -1 dB, slow)", -1.0, 20, 1, SteppedSweepSpeed.Slow),
            new SteppedFreqSweepWaveform("Slow_freq_sweep_sixthOct_-20dB", "Frequency Sweep (1/6 oct, -20 dB, slow)", -20.0, 20, 1, SteppedSweepSpeed.Slow),
            new SteppedFreqSweepWaveform("Slow_freq_sweep_thirdOct_0dB", "Frequency Sweep (1/3 oct, 0 dB, slow)", 0.0, 10, 1, SteppedSweepSpeed.Slow),
            new SteppedFreqSweepWaveform("Slow_freq_sweep_thirdOct_-1dB", "Frequency Sweep (1/3 oct, -1 dB, slow)", -1.0, 10, 1, SteppedSweepSpeed.Slow),
            new SteppedFreqSweepWaveform("Slow_freq_sweep_thirdOct_-20dB", "Frequency Sweep (1/3 oct, -20 dB, slow)", -20.0, 10, 1, SteppedSweepSpeed.Slow),
            new SteppedFreqSweepWaveform("Slow_freq_sweep_oneOct_0dB", "Frequency Sweep (1/1 oct, 0 dB, slow)", 0.0, 10, 3, SteppedSweepSpeed.Slow),
            new SteppedFreqSweepWaveform("Slow_freq_sweep_oneOct_-1dB", "Frequency Sweep (1/1 oct, -1 dB, slow)", -1.0, 10, 3, SteppedSweepSpeed.Slow),
            new SteppedFreqSweepWaveform("Slow_freq_sweep_oneOct_-20dB", "Frequency Sweep (1/1 oct, -20 dB, slow)", -20.0, 10, 3, SteppedSweepSpeed.Slow),
            new SteppedLevelSweepWaveform("Level_sweep", "Level Sweep", 2, false),
            new PulsedSineWaveform("CEA-2006_50Hz", "CEA-2006 (50 Hz)", 50.0, 10, 20, 0.0, true),
            new PulsedSineWaveform("CEA-2006_1kHz", "CEA-2006 (1 kHz)", 1000.0, 20, 480, 0.0, true),
            new ChannelIdWaveform("Channel_ID_2", "Channel ID"),
            new ChannelIdMultichannelWaveform("Channel_ID_MultiChannel", "Channel ID Multichannel", new[] { -20.0, -40.0 }),
            new PolarityWaveform("Polarity"),
            new StereoWaveform("1kHz+1kHz_rev_polarity_0dB", "1 kHz sine, Ch2 polarity reversed (0 dB)",
                new[] { 1000.0, 1000.0 }, new[] { 0.0, 0.0 }, new[] { 0.0, 180.0 }),
            new StereoWaveform("1kHz+1kHz_rev_polarity_-20dB", "1 kHz sine, Ch2 polarity reversed (-20 dB)",
                new[] { 1000.0, 1000.0 }, new[] { -20.0, -20.0 }, new[] { 0.0, 180.0 }),
            new StereoWaveform("1kHz+80Hz_stereo_0dB", "1 kHz sine Ch1, 80 Hz sine Ch2 (0 dB)",
                new[] { 1000.0, 80.0 }, new[] { 0.0, 0.0 }, new[] { 0.0, 0.0 }),
            new StereoWaveform("1kHz+80Hz_stereo_-20dB", "1 kHz sine Ch1, 80 Hz sine Ch2 (-20 dB)",
                new[] { 1000.0, 80.0 }, new[] { -20.0, -20.0 }, new[] { 0.0, 0.0 }),
            new SquareWaveform("Square"),
            new WhiteNoiseWaveform("Noise_white", "Noise (White)"),
            new PinkNoiseWaveform("Noise_pink", "Noise (Pink)"),
            new IecNoiseWaveform("Noise_iec", "Noise (IEC 60268-1)"),
            new BsNoiseWaveform("Noise_bs", "Noise (BS EN 50332-1)"),
            new LegacyBittestWaveform("Bittest_Random", "Bittest Random")
        };

        /// <summary>
        /// Mono catalogue written once by /all. The pulsed entries share a 15 s loop and so a 30 s
        /// file; their pulses start at 0, 5, 7, 9, 11 and 13 s, so after the first 5 s pulse the 2
        /// s pulses of entries two to six fill consecutive slots up to 15 s, and the last entry
        /// repeats the 13 s slot at 30 Hz. The 30 Hz tones name Channel.Left, which a mono
        /// generator ignores.
        /// </summary>
        internal static WaveformDescr[] MonoWaveforms = new WaveformDescr[]
        {
            new PulsedWaveform("Channel_ID_5.1-1", 997.0, 15.0, 0.0, 5.0),
            new PulsedWaveform("Channel_ID_5.1-2", 997.0, 15.0, 5.0, 2.0),
            new PulsedWaveform("Channel_ID_5.1-3", 997.0, 15.0, 7.0, 2.0),
            new PulsedWaveform("Channel_ID_5.1-4", 997.0, 15.0, 9.0, 2.0),
            new PulsedWaveform("Channel_ID_5.1-5", 997.0, 15.0, 11.0, 2.0),
            new PulsedWaveform("Channel_ID_5.1-6", 997.0, 15.0, 13.0, 2.0),
            new PulsedWaveform("Channel_ID_5.1-6-LF", 30.0, 15.0, 13.0, 2.0),
            new SingleToneWaveform("Reference_Level_30_Hz_0dB", "Reference Level (30 Hz, 0 dB)", 0.0, 30.0, Channel.Left),
            new SingleToneWaveform("Reference_Level_30_Hz_-20dB", "Reference Level (30 Hz, -20 dB)", -20.0, 30.0, Channel.Left),
            new SingleToneWaveform("Reference_Level_30_Hz_-60dB", "Reference Level (30 Hz, -60 dB)", -60.0, 30.0, Channel.Left)
        };

        /// <summary>
        /// Catalogue written one channel per file by /bluray. The eight multitone entries pair
        /// n×1000 Hz with 50+n Hz at -20 and -40 dB; the level and silence entries pass explicit
        /// lengths of 60 s and the crosstalk pair 30 s.
        /// </summary>
        internal static WaveformDescr[] AdvancedWaveforms = new WaveformDescr[]
        {
            new ChannelIdMultiWaveform("Channel_ID_1", new[] { 1000.0, 51.0 }, new[] { -20.0, -40.0 }),
            new ChannelIdMultiWaveform("Channel_ID_2", new[] { 2000.0, 52.0 }, new[] { -20.0, -40.0 }),
            new ChannelIdMultiWaveform("Channel_ID_3", new[] { 3000.0, 53.0 }, new[] { -20.0, -40.0 }),
            new ChannelIdMultiWaveform("Channel_ID_4", new[] { 4000.0, 54.0 }, new[] { -20.0, -40.0 }),
            new ChannelIdMultiWaveform("Channel_ID_5", new[] { 5000.0, 55.0 }, new[] { -20.0, -40.0 }),
            new ChannelIdMultiWaveform("Channel_ID_6", new[] { 6000.0, 56.0 }, new[] { -20.0, -40.0 }),
            new ChannelIdMultiWaveform("Channel_ID_7", new[] { 7000.0, 57.0 }, new[] { -20.0, -40.0 }),
            new ChannelIdMultiWaveform("Channel_ID_8", new[] { 8000.0, 58.0 }, new[] { -20.0, -40.0 }),
            new SingleToneWaveform("Reference_Level_0dB", "Reference Level (0 dB)", 0.0, 997.0, Channel.Left, 60.0),
            new SingleToneWaveform("Reference_Level_-20dB", "Reference Level (-20 dB)", -20.0, 997.0, Channel.Left, 60.0),
            new SingleToneWaveform("Reference_Level_-60dB", "Reference Level (-60 dB)", -60.0, 997.0, Channel.Left, 60.0),
            new SingleToneWaveform("LFE_Reference_Level_0dB", "LFE Reference Level (0 dB)", 0.0, 47.0, Channel.Left, 60.0),
            new SingleToneWaveform("LFE_Reference_Level_-20dB", "LFE Reference Level (-20 dB)", -20.0, 47.0, Channel.Left, 60.0),
            new SingleToneWaveform("LFE_Reference_Level_-60dB", "LFE Reference Level (-60 dB)", -60.0, 47.0, Channel.Left, 60.0),
            new SilentWaveform("Silence_dithered", "Silence (dithered)", Dither.Triangular, 60.0),
            new SilentWaveform("Silence_undithered", "Silence (undithered)", Dither.None, 60.0),
            new ModSmpteWaveform("MOD-SMPTE_1-to-1", "MOD/SMPTE (1:1 ratio)", 1.0),
            new ModSmpteWaveform("MOD-SMPTE_4-to-1", "MOD/SMPTE (4:1 ratio)", 4.0),
            new ModSmpteWaveform("MOD_10-to-1", "MOD (10:1 ratio)", 10.0),
            new DfdWaveform("DFD"),
            new SingleToneWaveform("Crosstalk_10k", "Crosstalk, 10 kHz", 0.0, 10000.0, Channel.Left, 30.0),
            new SilentWaveform("Silence_dithered_xtalk", "Crosstalk silence", Dither.Triangular, 30.0),
            new SteppedLevelSweepWaveform("Level_sweep", "Level sweep", 1, false),
            new SteppedFrequencyVariableSpeed("Octave_freq_sweep_0dB", 0.0, 10, 3, false),
            new SteppedFrequencyVariableSpeed("Octave_freq_sweep_-1dB", -1.0, 10, 3, false),
            new SteppedFrequencyVariableSpeed("Octave_freq_sweep_-20dB", -20.0, 10, 3, false),
            new SteppedFrequencyVariableSpeed("1-3_octave_freq_sweep_0dB", 0.0, 10, 1, false),
            new SteppedFrequencyVariableSpeed("1-3_octave_freq_sweep_-1dB", -1.0, 10, 1, false),
            new SteppedFrequencyVariableSpeed("1-3_octave_freq_sweep_-20dB", -20.0, 10, 1, false),
            new SteppedFrequencyVariableSpeed("1-6_octave_freq_sweep_0dB", 0.0, 20, 1, false),
            new SteppedFrequencyVariableSpeed("1-6_octave_freq_sweep_-1dB", -1.0, 20, 1, false),
            new SteppedFrequencyVariableSpeed("1-6_octave_freq_sweep_-20dB", -20.0, 20, 1, false)
        };

        /// <summary>
        /// Catalogue for /short; its sweep entries pass true as the last flag where the matching
        /// entries of the advanced catalogue pass false.
        /// </summary>
        internal static WaveformDescr[] ShortWaveforms = new WaveformDescr[]
        {
            new SteppedFrequencyVariableSpeed("1-3_octave_freq_sweep_0dB_short", 0.0, 10, 1, true),
            new SteppedFrequencyVariableSpeed("1-3_octave_freq_sweep_-1dB_short", -1.0, 10, 1, true),
            new SteppedFrequencyVariableSpeed("1-3_octave_freq_sweep_-20dB_short", -20.0, 10, 1, true),
            new SteppedLevelSweepWaveform("Level_sweep_short", "Level sweep (short)", 1, true)
        };

        /// <summary>
        /// Sample rates in Hz; the batch switches in Main use their own fixed rate lists rather
        /// than this array.
        /// </summary>
        internal static int[] SampleRates = new[] { 8000, 16000, 32000, 44100, 48000, 88200, 96000, 152000, 176400, 192000 };

        /// <summary>
        /// Windows Forms needs the main thread in a single-threaded apartment for the window opened
        /// when no arguments are given.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            if (args.Length > 0)
            {
                // Only the first argument selects the mode, compared after lower-casing so /ALL
                // also matches; later arguments are ignored except /silence after /bluray.
                switch (args[0].ToLower())
                {
                    case "/all":
                        //
                        // This switch causes all of the waveforms required for TelviRix testing to be generated
                        //
                        foreach (int fs in new[] { 44100, 48000, 88200, 96000, 176400, 192000 })
                        {
                            // Inside each of the six rates both 16 and 24 bits are written, giving
                            // twelve passes over the stereo catalogue.
                            foreach (int bitDepth in new[] { 16, 24 })
                            {
                                // Dividing by 1000.0 keeps the fraction, printing 44.1 for 44100
                                // where integer division would print 44.
                                Console.WriteLine("Generating waveforms at {0} kHz, {1} bits:", fs / 1000.0, bitDepth);
                                // A new two-channel writer for each rate and depth; this path does
                                // not assign CurrentSampleRate on the descriptors.
                                var writer = new WfmConstructor(fs, bitDepth, 2);
                                foreach (WaveformDescr desc in Waveforms)
                                {
                                    // The folder argument is empty here, whereas /bluray and
                                    // /short pass a per-rate folder.
                                    writer.MakeWfm(desc, "");
                                }
                            }
                        }
                        Console.WriteLine("Generating mono waveforms:");
                        // Mono files are written once, at 48 kHz and 24 bits only, after all
                        // stereo passes finish.
                        var monoWriter = new WfmConstructor(48000, 24, 1);
                        foreach (WaveformDescr desc in MonoWaveforms)
                        {
                            monoWriter.MakeWfm(desc, "");
                        }
                        break;

                    case "/bluray":
                        //
                        // This switch causes the advanced waveforms to be generated at 48, 96 and 192k
                        // The source code currently has them at 24-bits.
                        //
                        // Additional option: /silence, which generates with silence preceding and following
                        //
                        {
                            // True only when there are exactly two arguments and the second is
                            // /silence in any letter case; a third argument turns it off.
                            bool isSilent = ((args.Length == 2) && (args[1].ToLower() == "/silence"));
                            foreach (int fs in new[] { 48000, 96000, 192000 })
                            {
                                // Integer division names the folder by whole kHz: 48000 gives 48\
                                // and 192000 gives 192\.
                                string outputFolder = string.Format("{0}\\", fs / 1000);
                                // CreateDirectory does nothing when the folder already exists, so
                                // reruns go on past this step; the path is relative to the working
                                // directory.
                                Directory.CreateDirectory(outputFolder);
                                // One writer per rate, at 24 bits and one channel, carrying the
                                // silence flag into every file of this pass.
                                var writer = new WfmConstructor(fs, 24, 1, isSilent);
                                foreach (WaveformDescr descr in AdvancedWaveforms)
                                {
                                    // The descriptors are shared static instances reused at every
                                    // rate, so the rate is assigned before each write; skipping it
                                    // would leave the value from the previous rate.
                                    descr.CurrentSampleRate = fs;
                                    writer.MakeWfm(descr, outputFolder, true);
                                }
                            }
                        }
                        break;

                    // Same per-rate folders, 24-bit mono writer and CurrentSampleRate assignment
                    // as /bluray, but over ShortWaveforms and with no silence option.
                    case "/short":
                        foreach (int fs in new[] { 48000, 96000, 192000 })
                        {
                            string outputFolder = string.Format("{0}\\", fs / 1000);
                            Directory.CreateDirectory(outputFolder);
                            var writer = new WfmConstructor(fs, 24, 1);
                            foreach (WaveformDescr descr in ShortWaveforms)
                            {
                                descr.CurrentSampleRate = fs;
                                writer.MakeWfm(descr, outputFolder, true);
                            }
                        }
                        break;

                    // Prints usage and writes no files.
                    case "/help":
                        Console.WriteLine("Usage: WfmGeneration [/all]");
                        Console.WriteLine("       WfmGeneration [/bluray] [/silence]");

                        // No message loop has been started on this path, so Main simply returns
                        // after the switch and the process ends.
                        Application.Exit();
                        break;

                    // An unrecognised switch writes nothing and returns.
                    default:
                        Application.Exit();
                        break;
                }
            }
            else
            {
                // Both settings are applied before the first window is created, as Windows Forms
                // requires; Run blocks until MainForm closes.
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new MainForm());
            }
        }
    }
}
