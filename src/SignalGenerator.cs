using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace WfmGeneration {
	#region SignalGenerator - Generate signals at given sample rate ------------
	/// <summary>
	/// Collects one list of double samples per channel. Every generator call appends to the end, so
	/// a waveform is built by calling them in playback order. Channels stay the same length only
	/// while each call appends the same count to every channel.
	/// </summary>
	internal class SignalGenerator {
		private readonly int _numChannels;
		private readonly int _sampleRate;
		private readonly List<double>[] _samples;
		private readonly bool _surroundWithSilence;
		/// <summary>
		/// Phase in cycles (0.0 to 1.0) left by the last channel of the last fixed-frequency tone.
		/// The next single-frequency Generate starts from it, so back-to-back tones join without a
		/// step. Silence resets it to zero.
		/// </summary>
		private double _phase;

		/// <summary>
		/// Initialize a signal generator
		/// </summary>
		public SignalGenerator(int numChannels, int sampleRate, double lengthInSec, bool surroundWithSilence) {
			// Pre-allocate enough space for the entire waveform, so we don't need to reallocate
			// as we go. 0.1 because there's a rounding stage in some of the Generate functions
			// that isn't reflected by the nice round lengthInSec numbers.
			int totalLength = (int) Math.Ceiling((lengthInSec + 0.1 + 2 * SilenceLength) * sampleRate);

			_numChannels = numChannels;
			_sampleRate = sampleRate;
			_samples = new List<double>[numChannels];
			_surroundWithSilence = surroundWithSilence;
			// Capacity only avoids regrowth, and the lists still grow past it. Example: 10 s at
			// 48000 Hz with silence reserves (10 + 0.1 + 2) * 48000 = 580800 samples per channel.
			for (int chan = 0; chan < numChannels; chan++)
				_samples[chan] = new List<double>(totalLength);
		}

		public int NumChannels { get { return _numChannels; } }

		#region Write to _samples[]

		/// <summary>
		/// Generate a fixed-frequency tone.
		/// </summary>
		/// <param name="duration">Length in seconds.</param>
		/// <param name="freq">Frequency used on every channel.</param>
		/// <param name="ampl">One amplitude for each channel, on a scale from 0.0 - 1.0.</param>
		public void Generate(double duration, double freq, double[] ampl) {
			var freqs = new double[_numChannels];
			var startPhases = new double[_numChannels];
			for (int chan = 0; chan < _numChannels; ++chan) {
				freqs[chan] = freq;
				// Every channel starts from the phase the previous tone ended on, not from zero.
				startPhases[chan] = _phase;
			}
			Generate(duration, freqs, ampl, startPhases);
		}

		public void Generate(double duration, double freq, double ampl) {
			var ampls = new double[_numChannels];
			for (int chan = 0; chan < _numChannels; ++chan)
				ampls[chan] = ampl;
			Generate(duration, freq, ampls);
		}

		/// <summary>
		/// Each array needs at least NumChannels entries. Start phases are in cycles (0.0 to 1.0),
		/// not radians.
		/// </summary>
		public void Generate(double duration, double[] freq, double[] ampl, double[] startPhase) {
			// All channels are checked before anything is written, so a rejected call appends to
			// no channel and lengths stay equal. Example: at 48000 Hz, any frequency of 24000 Hz
			// or more drops the whole call.
			for (int chan = 0; chan < _numChannels; ++chan)
				if (freq[chan] >= (_sampleRate * 0.5))
					return;		// Frequency is too high leading to alias, so exit without making anything

			// Rounded to the nearest sample: 0.25 s at 44100 Hz gives 11025 samples. A duration
			// under half a sample gives none.
			int numSamples = (int)(duration * _sampleRate + 0.5);
			for (int chan = 0; chan < _numChannels; ++chan) {
				// _phase will be a running tally between 0.0 and 1.0, beginning at the starting phase for each channel
				double phiInc = freq[chan] / _sampleRate;
				// The increment is in cycles per sample: 1000 Hz at 48000 Hz advances 0.0208 per
				// sample. Because _phase is reset per channel, it ends holding the last channel's
				// final phase.
				_phase = startPhase[chan];

				for (var i = 0; i < numSamples; ++i) {
					_phase += phiInc;
					// Drops whole cycles and keeps the fraction, so the sine argument stays small
					// over long tones. A phase of exactly 1.0 is left as it is, which gives the
					// same sine as 0.0.
					if (_phase > 1.0)
						_phase -= (int)_phase;

					// The first sample is one increment past the start phase, not the start phase
					// itself.
					double wav = Math.Sin(_phase * 2 * Math.PI);
					// and write it to the array
					_samples[chan].Add(wav * ampl[chan]);
				}
			}
		}

		/// <summary>
		/// Only whole cycles are written and leftover samples are dropped. Example: 1 s at 48000 Hz
		/// with 7 samples per half-cycle gives 48000 / 14 = 3428 cycles, or 47992 samples. A
		/// samplesPerHalfCycle of zero throws DivideByZeroException.
		/// </summary>
		public void GenerateSquare(double duration, int samplesPerHalfCycle, double ampl) {
			int numSamples = (int)(duration * _sampleRate + 0.5);
			int numWaveforms = numSamples / (2 * samplesPerHalfCycle);

			for (int waveCount = 0; waveCount < numWaveforms; ++waveCount) {
				for (int ch = 0; ch < _numChannels; ++ch) {
					// Positive part of square wave
					for (int sampleNum = 0; sampleNum < samplesPerHalfCycle; ++sampleNum) {
						_samples[ch].Add(ampl);
					}
					// Negative part of square wave
					for (int sampleNum = 0; sampleNum < samplesPerHalfCycle; ++sampleNum) {
						_samples[ch].Add(-ampl);
					}
				}
			}
		}

		/// <summary>
		/// Writes raw 32-bit integer values, not -1.0..1.0 amplitudes. ProcessBitExact shifts these
		/// down to bitDepth bits, while the dithering path would scale them far past full scale and
		/// clip.
		/// </summary>
		public void GenerateBittest(double duration, int bitDepth) {
			// Keeps the top bitDepth bits of each word. Example: bitDepth 16 gives -(1 << 16) =
			// 0xFFFF0000, clearing the bits that the later shift discards.
			int mask = -(1 << (32 - bitDepth));
			int sampleCount = (int)(duration * _sampleRate + 0.5);

			// Round up to an integral number of bitTest sequences, to ease continuity
			int bitTestCount = (int) Math.Ceiling(sampleCount / 15330.0);
			// The output can run longer than duration: 1 s at 48000 Hz is 48000 / 15330 = 3.13
			// sequences, rounded up to 4, so 61320 samples.
			sampleCount = bitTestCount * 15330;

			// From AUX-003 (should be the same for AUX-002): Prefacing the 15-bit pattern by 0000 0001 
			// (1 followed by 8 zeroes) and appending 1111 111 (7 ones) produces a sequence that can be repeated.
			int data = -1 << 9;

			for (int i = 0; i < sampleCount; ++i) {
				for (int ch = 0; ch < NumChannels; ++ch)
					_samples[ch].Add(data & mask);

				// Done with bit masks and shifts: a 1-bit signed shift left, then xor'ing in
				// a feedback mask if the sign bit was set.
				bool signed = ((data & 0x80000000L) == 0x80000000);
				data <<= 1;
				if (signed)
					data ^= unchecked((int) 0x8C76EF00);
			}
		}

		/// <summary>
		/// Generate sine tones that are pulsed OFF and ON.
		/// </summary>
		/// <param name="duration">Length of waveform in seconds.</param>
		/// <param name="freq">Length of one frequency component in Hz.</param>
		/// <param name="cyclesOn">Number of cycles during positive part of pulse.</param>
		/// <param name="cyclesOff">Number of cycles during negative part of pulse.</param>
		/// <param name="ampl">Peak amplitude on positive portions of square wave, scale -1.0 to 1.0.</param>
		/// <param name="loRatio">Amplitude ratio used for the off sections.</param>
		/// <param name="startsLow">True if this starts low.</param>
		public void GeneratePulsedSine(double duration, int bitDepth, double freq, int cyclesOn,
				int cyclesOff, double ampl, double loRatio = 0.0, bool startsLow = true) {
			int numSamples = (int)(duration * _sampleRate + 0.5);
			// Section lengths are truncated to whole samples. Example: 1000 Hz at 44100 Hz is 44.1
			// samples per cycle, so 3 cycles on gives 132 samples.
			double samplesPerCycle = (SampleRate / freq);
			// Unlike the other generators, this increment is in radians per sample.
			double phiInc = freq / SampleRate * Math.PI * 2;
			int samplesOn = (int)(cyclesOn * samplesPerCycle);
			int samplesOff = (int)(cyclesOff * samplesPerCycle);

			// While currentlyLow is true, the sine uses full ampl for samplesOn samples. Otherwise
			// it is scaled by loRatio for samplesOff samples.
			bool currentlyLow = startsLow;
			int curSample = 0;
			// Restarts at zero at every switch, so each section begins at phase zero whatever
			// phase the previous one stopped on.
			int cycleSample = 0;
			// The do-while appends at least one sample even when numSamples is 0.
			do {
				double sample;
				if (currentlyLow) {
					sample = Math.Sin(phiInc * cycleSample) * ampl;
					++cycleSample;
					if (cycleSample == samplesOn) {
						currentlyLow = false;
						cycleSample = 0;
					}
				} else {
					sample = Math.Sin(phiInc * cycleSample) * ampl * loRatio;
					++cycleSample;
					if (cycleSample == samplesOff) {
						currentlyLow = true;
						cycleSample = 0;
					}
				}
				// send previously calculated sample (or silence) across all channels
				for (int ch = 0; ch < NumChannels; ++ch)
					_samples[ch].Add(sample);
				++curSample;
			} while (curSample < numSamples);
		}

		public void GenerateMultitone(double duration, double[] freqs, double[] ampls) {
			int numTones = freqs.Length;
			var startPhases = new double[numTones];
			GenerateMultitone(duration, freqs, ampls, startPhases);
		}
		/// <summary>
		/// Tones are summed without normalizing, so the peak can reach the sum of ampls: two tones
		/// at 0.5 peak near 1.0, and anything past full scale is clipped when quantized. ampls and
		/// initialPhases need freqs.Length entries. The same mix goes to every channel, and _phase
		/// is untouched.
		/// </summary>
		public void GenerateMultitone(double duration, double[] freqs, double[] ampls, double[] initialPhases) {
			int numSamples = (int)(duration * _sampleRate + 0.5);
			int numTones = freqs.Length;
			var incs = new double[numTones];
			// Cloned so the caller's array is not advanced.
			var phases = (double[])initialPhases.Clone();
			for (int tone = 0; tone < numTones; tone++)
				incs[tone] = freqs[tone] / _sampleRate;

			for (int i = 0; i < numSamples; i++) {
				double value = 0.0;
				for (int tone = 0; tone < numTones; tone++) {
					phases[tone] += incs[tone];
					if (phases[tone] > 1.0)
						phases[tone] -= (int)phases[tone];
					value += ampls[tone] * Math.Sin(phases[tone] * 2 * Math.PI);
				}
				for (int ch = 0; ch < _numChannels; ch++)
					_samples[ch].Add(value);
			}
		}

		/// <summary>
		/// Generate a mixture of independent multitones on each channel.
		/// </summary>
		public void GenerateMultitone(double duration, double[][] freqs, double[] ampls) {
			// The tone count comes from channel 0, so freqs needs one row per channel and every
			// row needs at least that many entries.
			int numTones = freqs[0].Length;
			var startPhases = new double[numTones];
			GenerateMultitone(duration, freqs, ampls, startPhases);
		}
		/// <summary>
		/// Generate a mixture of independent multitones on each channel.
		/// </summary>
		public void GenerateMultitone(double duration, double[][] freqs, double[] ampls, double[] initialPhases) {
			int numSamples = (int)(duration * _sampleRate + 0.5);
			int numTones = freqs[0].Length;
			var incs = new double[numTones];
			// incs is reused and overwritten for each channel.
			for (int ch = 0; ch < _numChannels; ch++) {
				// Every channel restarts from the same initial phases, so channels differ only in
				// frequency.
				var phases = (double[])initialPhases.Clone();
				for (int tone = 0; tone < numTones; tone++)
					incs[tone] = freqs[ch][tone] / _sampleRate;

				for (int i = 0; i < numSamples; i++) {
					double totalAmpl = 0.0;
					for (int tone = 0; tone < numTones; tone++) {
						phases[tone] += incs[tone];
						if (phases[tone] > 1.0)
							phases[tone] -= (int)phases[tone];
						totalAmpl += ampls[tone] * Math.Sin(phases[tone] * 2 * Math.PI);
					}
					_samples[ch].Add(totalAmpl);
				}
			}
		}

		public void Silence(double duration) {
			int numSamples = (int)(duration * _sampleRate + 0.5);
			for (int i = 0; i < numSamples; ++i) {
				for (int chan = 0; chan < _numChannels; ++chan)
					_samples[chan].Add(0);
			}
			// A fixed-frequency tone after silence therefore starts at phase zero.
			_phase = 0.0;
		}

		/// <summary>
		/// Appends one second when surrounding is on and nothing otherwise. The constructor
		/// reserves room for two of these.
		/// </summary>
		public void AddSilence() {
			Silence(SilenceLength);
		}

		/// <summary>
		/// Get the length of silence to add to beginning and end of waveform.
		/// Zero if we don't want to surround the waveform.
		/// </summary>
		private double SilenceLength {
			get { return _surroundWithSilence ? 1 : 0; }
		}

		#endregion

		public List<double>[] Samples { get { return _samples; } }

		public int SampleRate { get { return _sampleRate; } }
	}
	#endregion

	#region Dither and quantize SignalGenerator's output from 32bit double to 32-bit* signed int ------------

	class DitherAndQuantize {
		/// <summary>
		/// Scales -1.0..1.0 samples to signed bitDepth-bit integers with triangular dither. At 16
		/// bits the scale is 8388607 / 256 = 32767.996 with clip ±32767. At 24 bits the scale is
		/// 8388607 with clip ±8388607. The clip is symmetric.
		/// </summary>
		public static int[][] Process(List<double>[] samples, int bitDepth) {
			// Calculate scale factors: positive full scale, positive clip, and negative clip
			// Scale factors are limited to 24 bit, as first step dither isn't meaningful at 32 bit.
			double scale = 0x7FFFFF / Math.Pow(2, 24 - bitDepth);
			int posClip = (1 << (bitDepth - 1)) - 1;
			int negClip = -posClip;

			// One generator serves all channels, so channel count and order change the noise each
			// channel receives.
			Random rand = new Random(0);	// 0 for seed to make runs reproducible
			var output = new int[samples.Length][];
			for (int ch = 0; ch < samples.Length; ++ch) {
				output[ch] = new int[samples[ch].Count];
				for (int i = 0; i < samples[ch].Count; ++i) {
					double val = samples[ch][i] * scale;	// might be > int.MaxValue, but will be clipped before cast to int32

					// DITHER
					val += rand.NextDouble();
					// The difference of two uniform values in [0, 1) is triangular noise just
					// under ±1 LSB wide, so silent input quantizes to -1, 0 or 1.
					val -= rand.NextDouble();

					// CLIP
					if (val > posClip)
						val = posClip;
					// Both limits are integers, so clipping before rounding keeps the result in
					// range. Math.Round rounds halves to even.
					if (val < negClip)
						val = negClip;

					// Round to the nearest integer sample value.
					output[ch][i] = (int)Math.Round(val);
				}
			}
			return output;
		}

		/// <summary>
		/// Expects samples already holding 32-bit integer values, as GenerateBittest writes, and
		/// keeps their top bitDepth bits with no dither or clipping. The cast binds before the
		/// shift, and the arithmetic shift keeps the sign: at 16 bits, -65536 &gt;&gt; 16 = -1.
		/// </summary>
		public static int[][] ProcessBitExact(List<double>[] samples, int bitDepth) {
			var output = new int[samples.Length][];
			for (int ch = 0; ch < samples.Length; ++ch) {
				output[ch] = new int[samples[ch].Count];
				for (int i = 0; i < samples[ch].Count; ++i) {
					output[ch][i] = (int)samples[ch][i] >> (32 - bitDepth);
				}
			}
			return output;
		}

	}
	#endregion

	#region A .WAV writer - Write waveform samples to a .wav format file ------

	/// <summary>
	/// Write a .WAV file.
	/// </summary>
	class WavWriter {
		/// <param name="isExtensible">Set to true to write an EXTENSIBLE 40-byte header instead of the normal 24-byte one.</param>
		public static void WriteSamples(string filename, int[][] samples, int sampleRate, int bitDepth, bool isExtensible) {
			// Every channel must have as many samples as channel 0. Frames are interleaved channel
			// by channel.
			int numChannels = samples.Length;
			int numSamples = samples[0].Length;

			// FileMode.Create replaces an existing file.
			using (var fout = File.Open(filename, FileMode.Create)) {
			using (var bw = new BinaryWriter(fout)) {
				WriteHeader(bw, bitDepth, numSamples, numChannels, isExtensible, sampleRate);

				// Note: if the audio analyzer requires 24 bit samples to be 32 bits, they will probably need
				// to be sign extended! 
				for (int i = 0; i < numSamples; ++i) {
					for (int channel = 0; channel < numChannels; ++channel) {
						var sample = samples[channel][i];
						switch (bitDepth) {
							// 8-bit WAV data is unsigned, so the signed value is offset by 128.
							case 8:		bw.Write((byte) (sample + 128)); break;
							case 16:	bw.Write((short) sample); break;
							// Three little-endian bytes holding sample << 4, left-justified with
							// the low 4 bits zero. The short keeps bits 0-11 of the sample and the
							// byte keeps bits 12-19.
							case 20:	bw.Write((short) (sample << 4)); 
										bw.Write((byte) (sample >> 12)); break;
							// Low 16 bits first, then bits 16-23.
							case 24:	bw.Write((short) sample); 
										bw.Write((byte) (sample >> 16)); break;
							case 32:	bw.Write(sample); break;
						}
					}
				}
				// Must match padByteIfOdd in WriteHeader. Example: 3 mono 24-bit samples are 9
				// data bytes, so one pad byte follows.
				if ((numSamples * numChannels * ((bitDepth + 7) >> 3)) % 2 != 0)
					bw.Write((byte) 0);	// pad byte counted in the header
				// WriteHeader counts these 17 bytes (4 ID, 4 length, 9 text) in the RIFF length,
				// so changing the footer means changing that constant.
				WriteFooter(bw);
			}}
		}

		/// <summary>
		/// Write a .WAV file header. 
		/// </summary>
		/// <param name="bw">Binary writer to output it to. Note that .wav array data is written in little-endian.</param>
		public static int WriteHeader(BinaryWriter bw, int bitDepth, int numSamples, int numChannels, 
				bool isExtensible, int sampleRate) {
			double[] pulseLengths = null;	// example custom chunk. set to null for no custom chunk (pulse length chunk probably not needed).

			// Reduced by 8 when written: 24 total and 16 written for PCM, 48 and 40 for
			// EXTENSIBLE.
			uint fmtChunkDataLength =  8u;  // chunk ID and length field
			ushort audioFormat;
			if (!isExtensible) {
				audioFormat = 1;	// PCM = integer
				fmtChunkDataLength += 16u;
			} else {
				audioFormat = 0xFFFE;	// 0xFFFE ("extensible") used for non- 1, 1-2, 1-4, 1-8 channel formats, so applicable for our purposes here, in which we might want >32 channels
				fmtChunkDataLength += 40u;		// EXTENSIBLE format adds extra 24 bytes
			}

			// Optional header chunk, or can have multiple optional header chunks
			// custom headerChunk holding information about how long each pulse was (ie, how many samples between two rising edges),
			// so that this .wav file can be read by the "one pulse = one measurement" DUT-under-test algorithm
			bool writeHeaderChunk = (pulseLengths != null);		// if non-null, pull from passed-in list.
			uint headerChunkTotalLength = 0u;
			if (writeHeaderChunk) {
				headerChunkTotalLength = (uint)(8 + 8 * pulseLengths.Length);
			}

			int numBytes = (bitDepth + 7) >> 3;	// round up any resolution above 8 bits per sample
			uint dataChunkDataLength = (uint)(numSamples * numChannels * numBytes);	// length field is in bytes, not samples
			uint padByteIfOdd = dataChunkDataLength % 2u;	// round up to nearest even number: add zero pad byte if odd
			uint dataChunkTotalLength = 8u + dataChunkDataLength + padByteIfOdd;

			// Only do the know required chunks. Add additional optional chunks as necessary.
			uint dwFileLength = (4u + fmtChunkDataLength + headerChunkTotalLength + dataChunkTotalLength + 17u);		// count the wave fmt character as part of fmt data, but not the "RIFF" or filelength fields

			// When writing to files, most binary data is written in little-endian.
			bw.Write(Encoding.ASCII.GetBytes("RIFF"));	// everything before the first RIFF chunk is IGNORED
			// Example: 1 s of 16-bit stereo at 44100 Hz has 176400 data bytes and a 176408-byte
			// data chunk. With the 48-byte EXTENSIBLE fmt chunk this gives 4 + 48 + 176408 + 17 =
			// 176477.
			bw.Write(dwFileLength);
			bw.Write(Encoding.ASCII.GetBytes("WAVE"));
			bw.Write(Encoding.ASCII.GetBytes("fmt "));
			bw.Write(fmtChunkDataLength - 8u);	// size of chunk exclusive of the leading length and chunk ID - ie fmt data chunk size
			bw.Write(audioFormat);				// compression code -or- extensible format
			bw.Write((ushort)numChannels);
			bw.Write((uint)sampleRate);
			// Example: 48000 Hz, 2 channels, 3 bytes gives 288000 bytes per second and a 6-byte
			// frame.
			bw.Write((uint)(sampleRate * numChannels * numBytes));	// avg bytes per second - bitrate
			bw.Write((ushort)(numBytes * numChannels));	// byte alignment/frame size
			bw.Write((ushort)bitDepth);
			if (audioFormat == 0xFFFE) {
				// 22 = 2 (valid bits) + 4 (channel mask) + 16 (subformat bytes).
				bw.Write((ushort) 22);		// cbExtraSize, indicating that we have 22 bytes of extra data
				bw.Write((ushort) bitDepth);	// wValidBits
				// A zero mask assigns no speaker position to any channel.
				bw.Write((uint) 0);  // channel mask
				var subFormat = new byte[] { 0x01,0x00,0x00,0x00,0x00,0x00,0x10,0x00,0x80,0x00,0x00,0xAA,0x00,0x38,0x9B,0x71 };
				bw.Write(subFormat);
			}
			if (writeHeaderChunk) {
				bw.Write(Encoding.ASCII.GetBytes("TelviRix5"));
				bw.Write(8 * pulseLengths.Length);	// byte count of the pulse lengths that follow
				foreach (var x in pulseLengths) {
					bw.Write(x);
				}
			}
			bw.Write(Encoding.ASCII.GetBytes("data"));	// 4 characters in the "data" string to indicate a data chunk
			bw.Write(dataChunkDataLength);				// always in the same endian as all the other header data
			return (int) bw.BaseStream.Position - 4;	// return where the dataChunkDataLength value is in the stream, so we can come back and overwrite it once we know the correct value
		}

		private static void WriteFooter(BinaryWriter bw) {
			bw.Write(Encoding.ASCII.GetBytes("IART"));
			bw.Write((uint)("DalleVex\0".Length));	// nbytes of what we're about to write
			bw.Write(Encoding.ASCII.GetBytes("DalleVex\0"));
		}
	}
	#endregion

	#region ProgressDialog - Display a progress dialog while files are made - no API for progress feedback sadly
	/// <summary>
	/// Writes each waveform on a BackgroundWorker. The window has no control box, so it closes only
	/// when the worker completes, with or without an error.
	/// </summary>
	internal class ProgressDialog : System.Windows.Forms.Form {
		#region Constructor, fields, and event handlers

		//This delegate enables asynchronous calls for setting
		//the text property on a TextBox control.
		delegate void UpdateProgressDelegate(ProgressChangedEventArgs e);

		private readonly Program.WaveformDescr[] _waveforms;
		private readonly int _sampleRate;
		private readonly int _bitDepth;
		private readonly int _numChannels;
		private readonly string _outputFolder;

		public ProgressDialog() {
			InitializeComponent();
		}

		public ProgressDialog(Program.WaveformDescr[] wfms, int sampleRate, int bitDepth, int numChannels, string outputFolder)
			: this() {
			_waveforms = wfms;
			_sampleRate = sampleRate;
			_bitDepth = bitDepth;
			_numChannels = numChannels;
			_outputFolder = outputFolder;
		}

		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);
			// Lets pending messages, including the first paint, run before work starts.
			Application.DoEvents();
			backgroundWorker1.RunWorkerAsync();
		}

		private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e) {
			for (int i = 0; i < _waveforms.Length; i++) {
				// Reported before each waveform is made: with 4 waveforms the bar shows 25, 50, 75
				// and 100 percent as each one starts.
				backgroundWorker1.ReportProgress((int)(100.0 * ((double)(i + 1) / _waveforms.Length)), _waveforms[i].DisplayName);
				// Checked only between waveforms. The current one finishes, and later ones are
				// skipped while progress is still reported.
				if (!backgroundWorker1.CancellationPending) {
					// Never surrounded with silence, and the two-argument MakeWfm writes no MD5.
					var c = new Program.WfmConstructor(_sampleRate, _bitDepth, _numChannels, false);
					c.MakeWfm(_waveforms[i], _outputFolder);
				}
			}
		}

		private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e) {
			if (InvokeRequired) {
				// It's on a different thread, so use Invoke.
				var d = new UpdateProgressDelegate(UpdateProgress);
				Invoke(d, new object[] { e });
			} else {
				// It's on the same thread(?), no need to Invoke. This handles the case where the background worker ran so fast
				// that the RunWorkerCompleted has already fired before this event could be processed.
				UpdateProgress(e); 
			}
		}

		private void UpdateProgress(ProgressChangedEventArgs e) {
			progressBar1.Value = e.ProgressPercentage;
			labelProgress.Text = String.Format(Properties.Resources.ProgressMessage, e.UserState);
			Application.DoEvents();
		}

		private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
			// An exception thrown in DoWork arrives here and is shown before closing.
			if (e.Error != null)
				MessageBox.Show(this, e.Error.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			if (InvokeRequired) {
				// It's on a different thread, so use Invoke.
				Invoke(new MethodInvoker(Close));
			} else
				Close();
		}

		private void buttonCancel_Click(object sender, EventArgs e) {
			backgroundWorker1.CancelAsync();
		}

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.labelProgress = new System.Windows.Forms.Label();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
			this.SuspendLayout();
			// 
			// labelProgress
			// 
			this.labelProgress.Location = new System.Drawing.Point(8, 8);
			this.labelProgress.Name = "labelProgress";
			this.labelProgress.Size = new System.Drawing.Size(360, 23);
			this.labelProgress.TabIndex = 0;
			this.labelProgress.Text = "Generating:";
			this.labelProgress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(8, 40);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(360, 23);
			this.progressBar1.TabIndex = 2;
			// 
			// buttonCancel
			// 
			this.buttonCancel.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.buttonCancel.Location = new System.Drawing.Point(150, 72);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// backgroundWorker1
			// 
			this.backgroundWorker1.WorkerReportsProgress = true;
			this.backgroundWorker1.WorkerSupportsCancellation = true;
			this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
			this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
			this.backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
			// 
			// ProgressDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(375, 101);
			this.ControlBox = false;
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.labelProgress);
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ProgressDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Creating .WAV Files";
			this.ResumeLayout(false);
		}

		// Used in UI design
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label labelProgress;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Button buttonCancel;
		private System.ComponentModel.BackgroundWorker backgroundWorker1;
		#endregion

	}
	#endregion

	#region Enumerations ------------------------------------------------------
	[Flags]
	internal enum Channel {
		None = 0,
		/// <summary>
		/// Both equals Left | Right.
		/// </summary>
		Left = 1,
		Right = 2,
		Both = 3,
	}

	internal enum Dither {
		/// <summary>
		/// Being 0, this is the value an unset Dither holds. MakeWfm dithers only for this value.
		/// </summary>
		Triangular = 0,
		None = 1,
	}

	public enum NoiseShape {
		White = 0,
		Pink = 1,
		Iec = 2,
		Bs = 3,
	}

	internal enum SteppedSweepSpeed {
		Slow = 0,
		Fast = 1,
	}
	#endregion
}

#region Resources.cs - used to localize all error messages ----------------------

namespace WfmGeneration.Properties {
	/// <summary>
	///   A strongly-typed resource class, for looking up localized strings, etc.
	/// </summary>
	// This class was auto-generated by the StronglyTypedResourceBuilder
	// class via a tool like ResGen or Visual Studio.
	// To add or remove a member, edit your .ResX file then rerun ResGen
	// with the /str option, or rebuild your VS project.
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	internal class Resources {
		private static global::System.Resources.ResourceManager resourceMan;
		private static global::System.Globalization.CultureInfo resourceCulture;

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Resources() {
		}

		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager {
			get {
				if (object.ReferenceEquals(resourceMan, null)) {
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(
						"WfmGeneration.Properties.Resources", typeof(Resources).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}

		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture {
			get {
				return resourceCulture;
			}
			set {
				resourceCulture = value;
			}
		}

		internal static string InvalidFolderTitle {
			get {
				return ResourceManager.GetString("InvalidFolderTitle", resourceCulture);
			}
		}

		internal static string InvalidOutputFolder {
			get {
				return ResourceManager.GetString("InvalidOutputFolder", resourceCulture);
			}
		}

		/// <summary>
		/// Used as a String.Format pattern with the waveform display name as {0}.
		/// </summary>
		internal static string ProgressMessage {
			get {
				return ResourceManager.GetString("ProgressMessage", resourceCulture);
			}
		}
	}
}
#endregion
