/*
 * Contract for showing a text message as either a long or a short alert.
 */
namespace GardeRel
{
    public interface IMessageToast
    {
        void LongAlert(string message);
        void ShortAlert(string message);
    }
}
