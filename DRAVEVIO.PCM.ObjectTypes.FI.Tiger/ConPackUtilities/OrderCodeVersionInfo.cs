/*
 * An empty class with no members, fields or behaviour of its own.
 */
namespace DRAVEVIO.PCM.ObjectTypes.FI.Tiger.ConPackUtilities
{
    public class OrderCodeVersionInfo
    {
    }
}
