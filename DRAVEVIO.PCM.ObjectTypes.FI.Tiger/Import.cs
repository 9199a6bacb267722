/*
 * An empty class with no members; creating one does nothing further.
 */
namespace DRAVEVIO.PCM.ObjectTypes.FI.Tiger
{
    public class Import
    {
    }
}
