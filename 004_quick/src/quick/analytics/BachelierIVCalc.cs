using System;

namespace quick.analytics
{
    public class BachelierIVCalc
    {

        // coefficients
        private static double[] aLFK4 = new double[]{6.1553714250631572E-2, 2.7237116587284032, 10.838068914917888, 301.08279071266120, 1082.8645642059990, 790.70796676037210, 109.33063819098501,
            0.15157266868251870, 1.4360627565193261, 118.66748596631930, 441.19142213187380, 313.47711271471560,40.901876459547030};
        private static double[] bLFK4 = new double[] {0.64091685519743568,788.57693569158099,445231.82178739891,1.4990495043163669E+008,3.2696572166832769E+010,4.6796331903898519E+012,4.2015966960323291E+014,
            2.0530092221437809E+016,3.4345079776273719E+017,2.0129311977070141E+016,644.38952395207353,211503.44613953850,4.2017301421018252E+007,5.3114687822581450E+009,4.1172782681607149E+011,
            1.7013504968737030E+013,2.4741131321374731E+014};
        private static double[] cLFK4 = new double[] {0.64211066295953579,654.56206000016448,291531.44558935330,6.9009535385714929E+007,9.2488762151206261E+009,4.7905775370617498E+011,9.2093416802884653E+012,
            6.1502442378981758E+013,1.0754499186685749E+014,6.3146430757945011E+010,437.99241361641480,90735.891461711220,9217405.2248896840,400973228.19618340,7020390994.3564520,44654661587.936060,
            76248508709.856323};
        private static double[] dLFK4 = new double[] {0.93602444384809600,328.53993263713008,177612.36435955350,8192571.0382675880,1.1047534706171020E+008,5.4579236706812821E+008,1.0332549332871340E+009,
            6.9506636554035659E+008,123629089.10360429,756.36537558773360,173.97559776855305,6591.7123489838900,82796.56941455392,396398.9698566103,739196.7396982114,493626.035952601,87510.31231623856};

        // these are the barrier values to be used with above coefficient arrays
        private static double betaStart = 1.8971199848858813;
        private static double betaEnd = 708.396418532264064248;
        private static double eps = 2.220446049250313e-016;

        public static double BachelierIV(bool isCall, double strike, double underlyingPrice, double timeToExpiration, double optionPrice, double interestRate)
        {
            optionPrice /= Math.Exp(-interestRate*timeToExpiration);

            double intrinsic = underlyingPrice - strike;
            // With the sign flipped, a put is solved as a call on the mirrored intrinsic.
            if (!isCall) { intrinsic = -intrinsic; } // it is so that Put is calculated as Call

            // AT THE MONEY approximation
            if(Math.Abs(intrinsic) < eps)
            {
                // At the money the price is sigma*sqrt(T/(2*pi)), inverted here. Example: price
                // 0.3989 with T 1 gives about 1.0.
                return optionPrice*Math.Sqrt(2.0*Math.PI/timeToExpiration);
            }

            // we first figure out whether the option is in or out of the money
            // then we modify the variable optionPrice to be what you would have paid for IN THE MONEY option
            // IN THE MONEY: when one can get positive cash flow from a specified option position at the current price of the underlying
            double absbeta; // careful this can be really smaller than 0
            // Positive intrinsic takes time value over intrinsic. Otherwise it is price over
            // |intrinsic|. Zero or negative values fall to the else branch.
            if (intrinsic > 0.0) { // strike < underlyingPrice
                absbeta = (optionPrice - intrinsic)/intrinsic;
            } else {
                absbeta = -optionPrice/intrinsic;
            }

            // OTM - if the option's U-K is larger than the option capital
            // ITM - if the option capital is smaller than the option U-K
            double lambert;
            if (absbeta > 0 && absbeta < 0.15) {
                // slightly out of the money calls
                lambert = -(Math.Log(absbeta) + betaStart)/(betaEnd - betaStart);

                double c;
                double numerator;
                double denominator;
                // Three coefficient sets cover lambert below 0.0091, from 0.0091 to below 0.088,
                // and the rest.
                if (lambert < 0.0091) {
                    c = bLFK4[0] + lambert*(bLFK4[1] + lambert*(bLFK4[2] + lambert*(
                        bLFK4[3] + lambert*(bLFK4[4] + lambert*(bLFK4[5] + lambert*(
                        bLFK4[6] + lambert*(bLFK4[7] + lambert*(bLFK4[8] + lambert*bLFK4[9]))))))));
                    denominator = 1.0 + lambert*(bLFK4[10] + lambert*(bLFK4[11] + lambert*(bLFK4[12] + lambert*(
                        bLFK4[13] + lambert*(bLFK4[14] + lambert*(bLFK4[15] + lambert*bLFK4[16]))))));
                    numerator = c/denominator;
                } else if (lambert < 0.088) {
                    c = cLFK4[0] + lambert*(cLFK4[1] + lambert*(cLFK4[2] + lambert*(
                        cLFK4[3] + lambert*(cLFK4[4] + lambert*(cLFK4[5] + lambert*(
                        cLFK4[6] + lambert*(cLFK4[7] + lambert*(cLFK4[8] + lambert*cLFK4[9]))))))));
                    denominator = 1.0 + lambert*(cLFK4[10] + lambert*(cLFK4[11] + lambert*(cLFK4[12] + lambert*(
                        cLFK4[13] + lambert*(cLFK4[14] + lambert*(cLFK4[15] + lambert*cLFK4[16]))))));
                    numerator = c/denominator;
                } else {
                    c = dLFK4[0] + lambert*(dLFK4[1] + lambert*(dLFK4[2] + lambert*(
                        dLFK4[3] + lambert*(dLFK4[4] + lambert*(dLFK4[5] + lambert*(
                        dLFK4[6] + lambert*(dLFK4[7] + lambert*(dLFK4[8] + lambert*dLFK4[9]))))))));
                    denominator = 1.0 + lambert*(dLFK4[10] + lambert*(dLFK4[11] + lambert*(dLFK4[12] + lambert*(
                        dLFK4[13] + lambert*(dLFK4[14] + lambert*(dLFK4[15] + lambert*dLFK4[16]))))));
                    numerator = c/denominator;
                }

                // numerator plays the role of a normalised variance, so vol =
                // |intrinsic|/sqrt(numerator*T).
                return Math.Abs(intrinsic)/Math.Sqrt(numerator*timeToExpiration);
            } else {
                // slightly in the money OR far out of the money calls

                // IN THE MONEY (ITM): option's U-K is smaller than the option capital
                // We modify the option price so that it reflects the intrinsic price (fair value) AS IF it's OTM
                // i.e. we won't need the intrinsic price as we can reconstruct the price as if it had not happened
                if (intrinsic < 0.0) { optionPrice -= intrinsic; } // this is so that the option price is effectively a function of volatility

                absbeta = Math.Abs(intrinsic)/optionPrice;

                // Series for -x/log(1-x) near 0, avoiding 0/0; lambert tends to 1 as absbeta tends
                // to 0. Values of absbeta of 1 or more make the log argument non-positive and give
                // NaN.
                if (absbeta < 0.01) {
                    // make sure we don't get dvide by 0 issues
                    lambert = 1.0
                    - absbeta*(1.0/2.0
                    + absbeta*(1.0/12.0
                    + absbeta*(1.0/24.0
                    + absbeta*(19.0/720.0
                    + absbeta*(3.0/160.0
                    + absbeta*(863.0/60480.0
                    + absbeta*(275.0/24192.0)))))));
                } else {
                    lambert = -absbeta/Math.Log(1.0 - absbeta);
                }

                // calculate the polynomial
                double c = aLFK4[0] + lambert*(aLFK4[1] + lambert*(aLFK4[2] + lambert*(
                    aLFK4[3] + lambert*(aLFK4[4] + lambert*(aLFK4[5] + lambert*(
                    aLFK4[6] + lambert*aLFK4[7]))))));
                double denominator = 1.0 + lambert*(aLFK4[8] + lambert*(aLFK4[9] + lambert*(aLFK4[10] + lambert*(
                    aLFK4[11] + lambert*aLFK4[12]))));
                // The rational function returns vol*sqrt(T) relative to price, so the line below
                // divides by sqrt(T).
                double numerator = optionPrice*c/denominator;

                // we then use our normalising coefficient to obtain the implied volatility
                return numerator/Math.Sqrt(timeToExpiration);
            }
        }
    }
}
