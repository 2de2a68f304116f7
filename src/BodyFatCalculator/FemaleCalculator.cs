using System;

namespace BodyFatCalculator
{
    /// <summary>
    /// Static formulas that estimate body-fat percentage from a body density based on tape or
    /// skinfold measurements, using 495 / density - 450; fat mass and lean weight are then derived
    /// from that percentage.
    /// </summary>
    public class FemaleCalculator : ConversionCalculator
    {
        #region Tape Measurement
        public static double TapeBodyFatPercentage(double age, double weight, double height, double neck, double abdomen, double hip)
        {
            // Density comes from base-10 logs of the circumference sum abdomen + hip - neck and of
            // height; both must be positive, or Log10 returns NaN or negative infinity and the
            // result is not a finite number.
            return 495 / (1.29579 - 0.35004 * Math.Log10(abdomen + hip - neck) + 0.221 * Math.Log10(height)) - 450;
        }

        public static double TapePoundsOfBF(double age, double weight, double height, double neck, double abdomen, double hip)
        {
            // Fat mass is weight times the percentage over 100, in the same unit as weight: weight
            // 150 at 20 percent gives 30.
            return weight * (BodyFatCalculator.FemaleCalculator.TapeBodyFatPercentage(age, weight, height, neck, abdomen, hip) / 100);
        }

        public static double TapeLeanBodyWeight(double age, double weight, double height, double neck, double abdomen, double hip)
        {
            // Lean weight is what remains after fat mass, so 150 - 30 = 120; each call recomputes
            // the percentage from scratch.
            return weight - BodyFatCalculator.FemaleCalculator.TapePoundsOfBF(age, weight, height, neck, abdomen, hip);
        }
        #endregion

        #region Three-Fold Skinfold
        public static double ThreeFoldBodyFatPercentage(double age, double weight, double tricep, double thigh, double suprailiac)
        {
            // Density is quadratic in the skinfold sum S and falls with age: S = 60 and age 30
            // give a density of about 1.0403, which is about 25.8 percent.
            return 495 / (1.089733 - .0009245 * (tricep + thigh + suprailiac) + .0000025 * ((tricep + thigh + suprailiac) * (tricep + thigh + suprailiac)) - .0000979 * age) - 450;
        }

        public static double ThreeFoldPoundsOfBf(double age, double weight, double chest, double thigh, double abdominal)
        {
            // Scales the three-fold percentage by weight, the same way the tape version does.
            return weight * (BodyFatCalculator.FemaleCalculator.ThreeFoldBodyFatPercentage(age, weight, chest, thigh, abdominal) / 100);
        }

        public static double ThreeFoldLeanBodyWeight(double age, double weight, double chest, double thigh, double abdominal)
        {
            return weight - BodyFatCalculator.FemaleCalculator.ThreeFoldPoundsOfBf(age, weight, chest, thigh, abdominal);
        }
        #endregion

        #region Seven-Fold Skinfold
        public static double SevenFoldBodyFatPercentage(double age, double weight, double chest, double abdominal, double thigh, double tricep, double subscapular, double suprailiac, double midaxiliary)
        {
            // Uses the same form as the three-fold equation, but over seven skinfolds with smaller
            // coefficients; a higher age lowers density and so raises the percentage.
            return 495 / (1.097 - .00046971 * (chest + abdominal + thigh + tricep + subscapular + suprailiac + midaxiliary) + .00000056 * ((chest + abdominal + thigh + tricep + subscapular + suprailiac + midaxiliary) * (chest + abdominal + thigh + tricep + subscapular + suprailiac + midaxiliary)) - .00012828 * age) - 450;
        }
        public static double SevenFoldPoundsOfBF(double age, double weight, double chest, double abdominal, double thigh, double tricep, double subscapular, double suprailiac, double midaxiliary)
        {
            return weight * (BodyFatCalculator.FemaleCalculator.SevenFoldBodyFatPercentage(age, weight, chest, abdominal, thigh, tricep, subscapular, suprailiac, midaxiliary) / 100);
        }
        public static double SevenFoldLeanBodyWeight(double age, double weight, double chest, double abdominal, double thigh, double tricep, double subscapular, double suprailiac, double midaxiliary)
        {
            // Weight minus the seven-fold fat mass.
            return weight - BodyFatCalculator.FemaleCalculator.SevenFoldPoundsOfBF(age, weight, chest, abdominal, thigh, tricep, subscapular, suprailiac, midaxiliary);
        }
        #endregion
    }
}
