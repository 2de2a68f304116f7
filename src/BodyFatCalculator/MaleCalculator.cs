/*
 * Estimates male body fat from three sets of measurements: a tape method using neck, abdomen and
 * height, and three-site and seven-site skinfold methods. Each method is a triple. The percentage
 * formula comes first, a fat-weight method applies that percentage to weight, and a lean-weight
 * method subtracts the fat weight from weight, so each later method reruns the earlier ones.
 * Weight comes back in whatever unit it went in, and only the tape formula depends on length
 * units. The class inherits the unit conversions, so they can also be called through
 * MaleCalculator.
 */
using System;

namespace BodyFatCalculator
{
    public class MaleCalculator : ConversionCalculator
    {
        #region Tape Measurement
        /// <summary>
        /// Example: neck 38.1 cm and abdomen 86.36 cm (difference 48.26) with height 177.8 cm give
        /// a density of about 1.05897, and 495 / 1.05897 - 450 ≈ 17.43%. If abdomen equals neck,
        /// Log10(0) is negative infinity, the density becomes infinite and the result is -450; if
        /// abdomen is below neck the result is NaN.
        /// </summary>
        public static double TapeBodyFatPercentage(double age, double weight, double height, double neck, double abdomen)
        {
            // Lengths are in centimetres. As in the female method, the bracketed term is a body
            // density and 495 / density - 450 turns it into a percentage.
            return 495 / (1.0324 - 0.19077 * Math.Log10(abdomen - neck) + 0.15456 * Math.Log10(height)) - 450;
        }

        /// <summary>
        /// Fat weight is weight × percentage / 100, e.g. 180 at 17.43% gives about 31.38; a
        /// negative or NaN percentage carries straight through.
        /// </summary>
        public static double TapePoundsOfBF(double age, double weight, double height, double neck, double abdomen)
        {
            return weight * (BodyFatCalculator.MaleCalculator.TapeBodyFatPercentage(age, weight, height, neck, abdomen) / 100);
        }

        /// <summary>
        /// Lean weight is the remainder, e.g. 180 - 31.38 = 148.62.
        /// </summary>
        public static double TapeLeanBodyWeight(double age, double weight, double height, double neck, double abdomen)
        {
            return weight - BodyFatCalculator.MaleCalculator.TapePoundsOfBF(age, weight, height, neck, abdomen);
        }
        #endregion

        #region Three-Fold Skinfold
        /// <summary>
        /// The density is quadratic in the sum of the three folds and falls linearly with age.
        /// Example: folds 12, 15 and 20 (sum 47) at age 35 give 1.10938 - 0.03885 + 0.00353 -
        /// 0.00901 ≈ 1.06505, so 495 / 1.06505 - 450 ≈ 14.77%.
        /// </summary>
        public static double ThreeFoldBodyFatPercentage(double age, double weight, double chest, double thigh, double abdominal)
        {
            return 495 / (1.10938 - .0008267 * (chest + thigh + abdominal) + .0000016 * ((chest + thigh + abdominal) * (chest + thigh + abdominal)) - .0002574 * age) - 450;
        }

        /// <summary>
        /// At weight 80 and 14.77% this gives about 11.81, and ThreeFoldLeanBodyWeight then gives
        /// 68.19.
        /// </summary>
        public static double ThreeFoldPoundsOfBf(double age, double weight, double chest, double thigh, double abdominal)
        {
            return weight * (BodyFatCalculator.MaleCalculator.ThreeFoldBodyFatPercentage(age, weight, chest, thigh, abdominal) / 100);
        }

        public static double ThreeFoldLeanBodyWeight(double age, double weight, double chest, double thigh, double abdominal)
        {
            return weight - BodyFatCalculator.MaleCalculator.ThreeFoldPoundsOfBf(age, weight, chest, thigh, abdominal);
        }
        #endregion

        #region Seven-Fold Skinfold
        /// <summary>
        /// Same shape as the three-site formula, with seven folds and other coefficients. Example:
        /// folds summing to 120 at age 40 give 1.112 - 0.05220 + 0.00792 - 0.01153 ≈ 1.05619 and
        /// about 18.67%, i.e. 37.33 fat and 162.67 lean for weight 200.
        /// </summary>
        public static double SevenFoldBodyFatPercentage(double age, double weight, double chest, double abdominal, double thigh, double tricep, double subscapular, double suprailiac, double midaxiliary)
        {
            return 495 / (1.112 - .00043499 * (chest + abdominal + thigh + tricep + subscapular + suprailiac + midaxiliary) + .00000055 * ((chest + abdominal + thigh + tricep + subscapular + suprailiac + midaxiliary) * (chest + abdominal + thigh + tricep + subscapular + suprailiac + midaxiliary)) - .00028826 * age) - 450;
        }
        /// <summary>
        /// Arguments are passed on by position in the order chest, abdominal, thigh, which differs
        /// from the three-site methods' chest, thigh, abdominal.
        /// </summary>
        public static double SevenFoldPoundsOfBF(double age, double weight, double chest, double abdominal, double thigh, double tricep, double subscapular, double suprailiac, double midaxiliary)
        {
            return weight * (BodyFatCalculator.MaleCalculator.SevenFoldBodyFatPercentage(age, weight, chest, abdominal, thigh, tricep, subscapular, suprailiac, midaxiliary) / 100);
        }
        public static double SevenFoldLeanBodyWeight(double age, double weight, double chest, double abdominal, double thigh, double tricep, double subscapular, double suprailiac, double midaxiliary)
        {
            return weight - BodyFatCalculator.MaleCalculator.SevenFoldPoundsOfBF(age, weight, chest, abdominal, thigh, tricep, subscapular, suprailiac, midaxiliary);
        }
        #endregion
    }
}
