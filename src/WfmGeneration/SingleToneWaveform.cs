/*
 * Describes a steady sine at one frequency and level, routed to chosen channels. GenerateSignal
 * turns the dB level into a linear amplitude capped by MaxAmpl, places it in a per-channel
 * amplitude array and has Generate write LengthInSec seconds between two AddSilence paddings.
 */
using System;

namespace WfmGeneration
{
    internal partial class Program
    {
        private class SingleToneWaveform : WaveformDescr
        {
            public SingleToneWaveform(string baseName, string displayName,
                double amplDbfs, double freq, Channel channel = Channel.Both)
                : base(baseName, displayName)
            {
                _amplDbfs = amplDbfs;
                _freq = freq;
                _channel = channel;
            }

            public SingleToneWaveform(string baseName, string displayName,
                double amplDbfs, double freq, Channel channel, double length)
                : this(baseName, displayName, amplDbfs, freq, channel)
            {
                _lengthInSec = length;
            }

            public override void GenerateSignal(SignalGenerator gen, int bitDepth)
            {
                // Example: -20 dB gives 0.1; 0 dB gives 1.0, which is capped to about 0.99995 at
                // 16 bits with triangular dither.
                double ampl = Math.Min(Math.Pow(10.0, _amplDbfs / 20.0), MaxAmpl(bitDepth));
                var ampls = new double[gen.NumChannels];

                // A mono generator gets the tone in its only channel whatever _channel says; with
                // more channels only slots 0 and 1 can be set and the rest stay zero.
                if (gen.NumChannels == 1)
                {
                    ampls[0] = ampl;
                }
                else
                {
                    if ((_channel & Channel.Left) != 0)
                    {
                        ampls[0] = ampl;
                    }
                    if ((_channel & Channel.Right) != 0)
                    {
                        ampls[1] = ampl;
                    }
                }

                gen.AddSilence();
                gen.Generate(LengthInSec, _freq, ampls);
                gen.AddSilence();
            }

            public override double LengthInSec
            {
                // A null _lengthInSec, left by the five-argument constructor, falls back to the 30
                // s base default; the six-argument constructor sets it.
                get { return _lengthInSec ?? base.LengthInSec; }
            }

            private readonly double  _amplDbfs;
            private readonly double  _freq;
            private readonly Channel _channel;
            private double? _lengthInSec;
        }
    }
}
