/*
 * Converts pounds to kilograms and back with 0.45359237 kg per pound, and inches to centimetres at
 * 2.54 cm per inch.
 */
namespace BodyFatCalculator
{
    public class ConversionCalculator
    {
        public static double ConvertToKilo(double pounds)
        {
            return pounds * 0.45359237;
        }

        public static double ConvertToPounds(double kilograms)
        {
            return kilograms / 0.45359237;
        }

        public static double ConvertToCentimeters(double inches)
        {
            return inches * 2.54;
        }
    }
}
