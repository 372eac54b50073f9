using System;
using System.Collections.Generic;

namespace WfmGeneration
{
    /// <summary>
    /// noise generator for white, pink or bandslice noise
    /// </summary>
    public class NoiseGenerator
    {
        /// <summary>
        /// class that provides white noise sample generator
        /// </summary>
        private sealed class WhiteNoiseGenerator
        {
            #region Fields
            /// <summary>
            /// first LCG multiplierConstant
            /// </summary>
            private const uint CGen1 = 1812433253u;
            /// <summary>
            /// second LCG multiplierConstant
            /// </summary>
            private const uint CGen2 = 1566083941u;

            /// <summary>
            /// 32-element ziggurat generation table
            /// </summary>
            private readonly int[] _zigTable =
            {
                2147483647, 1957547424, 1834357315, 1739969605,
                1661905672, 1594288958, 1534072355, 1479224462,
                1428439376, 1380919045, 1335865419, 1292843196,
                1251489625, 1211441957, 1172337441, 1134030976,
                1096304912, 1058941598, 1021723385, 984432622,
                946851658, 908835393, 870021078, 830118510,
                788764940, 745452516, 699455738, 649686353,
                594330609, 530196300, 449302913, 312110630
            };

            /// <summary>
            /// first white noise linear congruential generator accumulator
            /// </summary>
            private uint _whiteAccum1 = 1u;
            /// <summary>
            /// second white noise linear congruential generator accumulator
            /// </summary>
            private uint _whiteAccum2 = 2u;
            #endregion
            #region Methods made available

            /// <summary>
            /// Generate the specified number of samples of white noise.
            /// </summary>
            public int[] Generate(int numFrames)
            {
                uint whiteAccum1 = _whiteAccum1;
                uint whiteAccum2 = _whiteAccum2;
                int[] tBuf = new int[numFrames];

                // generate sequence of noise samples
                for (int counter = 0; counter < numFrames; ++counter)
                {
                    whiteAccum1 = Mullw(whiteAccum1, CGen1);
                    int z = _zigTable[(whiteAccum1 >> 16) & 31u];
                    int x1 = Mulhw(z, (int)whiteAccum2);

                    whiteAccum2 = Mullw(whiteAccum2, CGen2);
                    z = _zigTable[(whiteAccum2 >> 16) & 31u];
                    tBuf[counter] = x1 - Mulhw(z, (int)whiteAccum1);
                }

                _whiteAccum1 = whiteAccum1;
                _whiteAccum2 = whiteAccum2;
                return tBuf;
            }
            #endregion
        }

        /// <summary>
        /// class that provides IIR filtering of a noise sample stream
        /// </summary>
        private sealed class IirFilter
        {
            #region Fields
            /// <summary>
            /// number of second order sections in this filter
            /// </summary>
            private readonly int _numStages;
            /// <summary>
            /// index of the section that receives the next set of coefficients
            /// </summary>
            private int _stageIterator;

            /// <summary>
            /// stores the array of second order IIR sections used by this filter
            /// </summary>
            private readonly SosDigital[] _s;
            #endregion
            #region Constructors

            /// <summary>
            /// default constructor
            /// </summary>
            public IirFilter(int numStages)
            {
                _numStages = numStages;
                _stageIterator = 0;
                _s = new SosDigital[_numStages];
                for (int index = 0; index < _numStages; ++index)
                {
                    _s[index] = new SosDigital();
                }
            }

            #endregion
            #region Methods made available

            public void SetCoefficients(double b0, double b1, double b2, double a1, double a2)
            {
                _s[_stageIterator].SetCoefficients(b0, b1, b2, a1, a2);
                _stageIterator = (_stageIterator + 1) % _numStages;
            }

            /// <summary>
            /// helper method to filter a buffer (series) of integer samples
            /// </summary>
            /// <param name="input"></param>
            public void Filter(ref int[] input)
            {
                foreach (SosDigital p in _s)
                {
                    p.Filter(ref input);
                }
            }
            #endregion

            /// <summary>
            /// class that holds one IIR filter section
            /// </summary>
            private sealed class SosDigital
            {
                #region Fields
                /// <summary>
                /// B0 filter section coefficient
                /// </summary>
                private int _b0;
                /// <summary>
                /// B1 filter section coefficient
                /// </summary>
                private int _b1;
                /// <summary>
                /// B2 filter section coefficient
                /// </summary>
                private int _b2;
                /// <summary>
                /// A1 filter section coefficient
                /// </summary>
                private int _a1;
                /// <summary>
                /// A2 filter section coefficient
                /// </summary>
                private int _a2;
                /// <summary>
                /// Z1 filter section state
                /// </summary>
                private int _z1;
                /// <summary>
                /// z2 filter section state
                /// </summary>
                private int _z2;
                #endregion
                #region Methods made available

                /// <summary>
                /// helper method to convert a double in range [-2, 2] to an int in range [-2^31 to 2^31-1]
                /// </summary>
                /// <param name="x">value in range [-2, 2]</param>
                /// <returns>value in range [-2^31 to 2^31-1]</returns>
                private int DoubleToInt(double x)
                {
                    // scale to fixed point and add .5 for rounding
                    double y = x * (1u << 30) + 0.5;
                    if (y > int.MaxValue)
                    {
                        y = int.MaxValue;
                    }
                    else if (y < int.MinValue)
                    {
                        y = int.MinValue;
                    }
                    return (int)y;
                }

                public void SetCoefficients(double b0, double b1, double b2, double a1, double a2)
                {
                    _b0 = DoubleToInt(b0);
                    _b1 = DoubleToInt(b1);
                    _b2 = DoubleToInt(b2);
                    _a1 = DoubleToInt(-a1);
                    _a2 = DoubleToInt(-a2);
                    _z1 = 0;
                    _z2 = 0;
                }

                /// <summary>
                /// apply the 2nd order IIR filter to the vector of input samples
                /// </summary>
                /// <param name="input"></param>
                public void Filter(ref int[] input)
                {
                    int z1, z2, temp, nSamples = input.Length;
                    z1 = _z1;
                    z2 = _z2;

                    for (int m = 0; m < nSamples; ++m)
                    {
                        int x = input[m];
                        temp = (Mulhw(_b0, x) + z1) << 2;
                        z1 = Mulhw(_b1, x) + Mulhw(_a1, temp) + z2;
                        z2 = Mulhw(_b2, x) + Mulhw(_a2, temp);
                        input[m] = temp;
                    }

                    _z1 = z1;
                    _z2 = z2;
                }
                #endregion
            }
        }

        #region Fields

        /// <summary>
        /// tracks previously used sample rate
        /// </summary>
        private double _prevSr;

        /// <summary>
        /// filter used for pink noise
        /// </summary>
        private readonly IirFilter _pinkFilter = new IirFilter(4);

        /// <summary>
        /// filter used for band-sliced noise
        /// </summary>
        private readonly IirFilter _iecFilter = new IirFilter(3);

        /// <summary>
        /// helper object to generate white noise samples
        /// </summary>
        private readonly WhiteNoiseGenerator _whiteNoiseGenerator = new WhiteNoiseGenerator();
        #endregion
        #region Constructors

        /// <summary>
        /// default constructor, sets up the pink noise filter sections
        /// </summary>
        public NoiseGenerator()
        {
            _pinkFilter.SetCoefficients(0.3740529574539675, -0.002596749381799425, -0.027560817474025952, -0.411821760576458, -0.0663712944860441);
            _pinkFilter.SetCoefficients(1.0, -1.58017403308897, 0.617076233493207, -1.72824859127948, 0.743721867889574);
            _pinkFilter.SetCoefficients(1.0, -1.92557252976987, 0.926690850864133, -1.95257796300235, 0.953028943333014);
            _pinkFilter.SetCoefficients(1.0, -1.99089907596273, 0.990909023416796, -1.99612175255077, 0.996123151703015);
        }
        #endregion
        #region Methods made available

        /// <summary>
        /// Generate noise samples for a test signal.
        /// </summary>
        /// <param name="shape"></param>
        /// <param name="samples"></param>
        /// <param name="sampleRate"></param>
        /// <param name="duration"></param>
        /// <param name="maxAmpl"></param>
        public void Generate(NoiseShape shape, List<double>[] samples,
            double sampleRate, double duration, double maxAmpl)
        {
            int numChannels = samples.Length;
            int numFrames = (int)(duration * sampleRate + 0.5);

            // Generate pseudorandmon noise for the samples
            for (int channel = 0; channel < numChannels; channel++)
            {
                int[] data = GenerateSamples(shape, sampleRate, numFrames);
                for (int frame = 0; frame < numFrames; frame++)
                {
                    samples[channel].Add(data[frame] * Math.Pow(2, -31) * maxAmpl);
                }
            }
        }
        #endregion
        #region Methods

        /// <summary>
        /// returns an integer sequence of noise
        /// </summary>
        /// <param name="shape">type of noise to generate</param>
        /// <param name="sampleRate">sample rate of waveform</param>
        /// <param name="numFrames">number of noise samples</param>
        /// <returns>integer sequence of noise</returns>
        private int[] GenerateSamples(NoiseShape shape, double sampleRate, int numFrames)
        {
            int[] temp = _whiteNoiseGenerator.Generate(numFrames);
            if (shape == NoiseShape.White)
            {
                return temp;
            }

            // perform the required filtering
            _pinkFilter.Filter(ref temp);
            if (shape == NoiseShape.Pink)
            {
                return temp;
            }

            if (sampleRate != _prevSr)
            {
                _prevSr = sampleRate;
                ComputeFilterCoeffs(sampleRate);
            }

            _iecFilter.Filter(ref temp);
            if (shape == NoiseShape.Bs)
            {
                SoftClip(ref temp);
            }
            return temp;
        }

        /// <summary>
        /// helper method to compute bilinear transform across infinite TF "s" plane
        /// </summary>
        /// <param name="frequency">frequency for transform</param>
        /// <param name="period">Sample period (1/sample rate)</param>
        /// <returns></returns>
        private static double BilinearTransform(double frequency, double period)
        {
            // π · f
            double pi_f = 3.141592654 * frequency;

            // π · f · T
            double pi_f_T = pi_f * period;

            // (π · f · T)^2
            double pi_f_T_sq = pi_f_T * pi_f_T;

            // 1 + (π · f · T)^2 (0.034911 (π · f · T)^2 - 1/2)
            double num = 1 + pi_f_T_sq * (pi_f_T_sq * 0.034911 - 0.5);

            // π · f · T (0.166666 (π · f · T)^2 - 1)
            double den = pi_f_T * (pi_f_T_sq * 0.166666 - 1.0);

            // (1 + den/num) / (1 - den/num)
            return (num + den) / (num - den);
        }

        /// <summary>
        /// helper method to compute the filter coefficients for band-sliced noise generation
        /// </summary>
        /// <param name="sr">sample rate of sound buffer containing the noise</param>
        private void ComputeFilterCoeffs(double sr)
        {
            double T = 1.0 / sr;
            double H1 = BilinearTransform(18.0, T);
            double H2 = BilinearTransform(20.0, T);
            double hpNum = (1 + H1) * (1 + H2) * 0.25;

            _iecFilter.SetCoefficients(hpNum, -hpNum * 2.0, hpNum, -(H1 + H2), H1 * H2);
            double H3 = BilinearTransform(45.0, T);
            double hpNum3 = (1 + H3) * 0.5;
            _iecFilter.SetCoefficients(hpNum3, -hpNum3, 0.0, -H3, 0.0);
            double L1 = BilinearTransform(3900.0, T);
            double L2 = BilinearTransform(10000.0, T);
            double lpNum = (1 - L1) * (1 - L2) * 0.44;
            _iecFilter.SetCoefficients(lpNum, lpNum * 2.0, lpNum, -(L1 + L2), L1 * L2);
        }

        /// <summary>
        /// high-precision unsigned 32-bit multiplier
        /// </summary>
        /// <param name="x">the multiplier</param>
        /// <param name="y">the multiplicand</param>
        /// <returns></returns>
        private static uint Mullw(uint x, uint y)
        {
            return unchecked(x * y);
        }

        /// <summary>
        /// High-precision signed 32-bit multiplier
        /// </summary>
        /// <param name="x">the multiplier</param>
        /// <param name="y">the multiplicand</param>
        /// <returns></returns>
        private static int Mulhw(int x, int y)
        {
            return (int)((long)x * y >> 32);
        }

        /// <summary>
        /// performs a "soft" clip on the provided sample data
        /// </summary>
        /// <param name="input"></param>
        private static void SoftClip(ref int[] input)
        {
            for (int i = 0; i < input.Length; ++i)
            {
                int sample = input[i];
                int sampleSq = Mulhw(sample, sample);
                int aggregate = Mulhw(sampleSq, -1310670771);
                aggregate += 1073741824;
                aggregate = Mulhw(aggregate, sampleSq);
                aggregate = Mulhw(aggregate, -1793780459);
                aggregate += 134217728;
                aggregate = Mulhw(aggregate, sampleSq);
                aggregate = Mulhw(aggregate, -2097693201);
                aggregate += 9961472;
                aggregate = Mulhw(aggregate, sample);
                input[i] = aggregate << 10;
            }
        }
        #endregion
    }
}
