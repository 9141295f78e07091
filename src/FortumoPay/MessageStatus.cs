/*
 * Status of a billed message, with fixed integer values from zero to three.
 */
namespace FortumoPay
{
    public enum MessageStatus
    {
        NotSent = 0,
        Pending = 1,
        Billed = 2,
        Failed = 3
    }
}
